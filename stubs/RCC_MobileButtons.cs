// Small replacement for the Realistic Car Controller's RCC_MobileButtons, an asset that cannot be had here.
// It only keeps the chosen mobile controller: 0 arrow buttons, 1 tilt, 2 steering wheel.
using UnityEngine;

public class RCC_MobileButtons : MonoBehaviour
{
    public int controller;

    public void ChangeController(int index)
    {
        controller = index;
    }
}
