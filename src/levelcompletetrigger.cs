/*
 * Destroys any level-complete trigger this object enters, so that trigger cannot fire again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class levelcompletetrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "levelcomplete")
        {
            Destroy(other.gameObject);
        }
    }
}
