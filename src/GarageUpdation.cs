/*
 * Runs a garage screen that shows one car at a time from CarsArray (indexes 0 to 7), with left and
 * right buttons to step through them and a purchase button in place of the go button for any car
 * not yet bought. Coin balance and ownership are kept in PlayerPrefs: "coins" holds the balance
 * and "carpurchasedN" marks car N (1 to 7) as bought, while car 0 is never checked and can always
 * be driven. The purchase handlers deduct a fixed price and set the flag, or switch to the
 * NotEnoughPrice panel when coins fall short. goButton saves the shown car's index under "car" and
 * opens LevelSelectionPanel. No field holds the current car; every handler finds it by testing
 * activeInHierarchy in index order, so exactly one car should be active while the garage is open.
 */
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// All array indexes are hard-coded, so CarsArray must hold at least eight entries and
/// PurchaseButtons at least seven, or the handlers throw IndexOutOfRangeException.
/// </summary>
public class GarageUpdation : MonoBehaviour
{
    /// <summary>
    /// Every button handler starts by playing Aclip on this source as a one-shot, so clicks overlap
    /// rather than cut each other off.
    /// </summary>
    public AudioSource Asource;
    public AudioClip Aclip;

    /// <summary>
    /// Index k here is the value later written to the "car" key; for k from 1 to 7 it pairs with
    /// PurchaseButtons[k - 1] and the key "carpurchasedk".
    /// </summary>
    public GameObject[] CarsArray;
    public GameObject LeftButton;
    public GameObject RightButton;
    /// <summary>
    /// PurchaseButtons[i] buys car i + 1, so buttons 0 to 6 cover cars 1 to 7; at most one is shown
    /// at a time, for the car on screen.
    /// </summary>
    public GameObject[] PurchaseButtons;
    public GameObject GoButton;
    /// <summary>
    /// Panel shown in place of Garage when a purchase finds too few coins.
    /// </summary>
    public GameObject NotEnoughPrice;
    public GameObject Garage;
    public GameObject LevelSelectionPanel;


    public Text CoinText;

    /// <summary>
    /// Resets the view to car 0 each time the garage opens. It turns car 0 on but does not turn the
    /// others off; goButton and a failed purchase hide all eight cars before leaving, so a garage
    /// reopened after either path shows car 0 alone.
    /// </summary>
    void OnEnable()
    {
        NotEnoughPrice.SetActive(false);
        CarsArray[0].SetActive(true);
        // Car 0 is the lowest index, so there is nothing to the left; it is also free, so Go is
        // shown and every purchase button hidden.
        LeftButton.SetActive(false);
        RightButton.SetActive(true);
        GoButton.SetActive(true);
        for (int i = 0; i <= 6; i++)
        {
            PurchaseButtons[i].SetActive(false);
        }
    }
    
   
    /// <summary>
    /// Rebuilds the coin label every frame straight from PlayerPrefs, so a purchase shows its new
    /// balance on the next frame without any explicit refresh; a missing key reads as 0.
    /// </summary>
    void Update()
    {
        CoinText.text = " Amount : " + PlayerPrefs.GetInt("coins", 0);
    }
   
    /// <summary>
    /// Moves the view down one car. The branches test car 1 first and upward, and the first active
    /// car found is replaced by the one below it. With car 0 showing no branch matches and only the
    /// sound plays, which is why the left button is hidden at car 0.
    /// </summary>
    public void leftButton()
    {
        Asource.PlayOneShot(Aclip);
        // Stepping from car 1 to car 0: the left button hides because no car lies below, and since
        // car 0 needs no purchase, Go is shown and all purchase buttons are hidden.
        if (CarsArray[1].activeInHierarchy)
        {
            CarsArray[0].SetActive(true);
            CarsArray[1].SetActive(false);
            LeftButton.SetActive(false);
            RightButton.SetActive(true);
            GoButton.SetActive(true);
            PurchaseButtons[0].SetActive(false);

            PurchaseButtons[1].SetActive(false);
            PurchaseButtons[2].SetActive(false);
            PurchaseButtons[3].SetActive(false);
            PurchaseButtons[4].SetActive(false);
            PurchaseButtons[5].SetActive(false);
            PurchaseButtons[6].SetActive(false);
           
        }
        else if (CarsArray[2].activeInHierarchy)
        {
            CarsArray[1].SetActive(true);
            CarsArray[2].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
           
            PurchaseButtons[1].SetActive(false);
            PurchaseButtons[2].SetActive(false);
            PurchaseButtons[3].SetActive(false);
            PurchaseButtons[4].SetActive(false);
            PurchaseButtons[5].SetActive(false);
            PurchaseButtons[6].SetActive(false);

            
            // Only PurchaseButtons[0] is left out of the hide list above because this check
            // decides it. For example, with "carpurchased1" missing or 0, Go hides and buy button
            // 0 appears; with 1, Go shows and the button stays hidden.
            if (PlayerPrefs.GetInt("carpurchased1",0) >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[0].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);
                PurchaseButtons[0].SetActive(true);
            }
        }
        else if (CarsArray[3].activeInHierarchy)
        {
            CarsArray[2].SetActive(true);
            CarsArray[3].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
            PurchaseButtons[0].SetActive(false);

            PurchaseButtons[2].SetActive(false);
            PurchaseButtons[3].SetActive(false);
            PurchaseButtons[4].SetActive(false);
            PurchaseButtons[5].SetActive(false);
            PurchaseButtons[6].SetActive(false);
            // GetInt without a default returns 0 for a missing key, the same result as the
            // explicit default used for car 1, so an unbought car shows its purchase button.
            if (PlayerPrefs.GetInt("carpurchased2") >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[1].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);
                PurchaseButtons[1].SetActive(true);
            }
        }
        else if (CarsArray[4].activeInHierarchy)
        {
            CarsArray[3].SetActive(true);
            CarsArray[4].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
            PurchaseButtons[0].SetActive(false);
            PurchaseButtons[1].SetActive(false);

            PurchaseButtons[3].SetActive(false);
            PurchaseButtons[4].SetActive(false);
            PurchaseButtons[5].SetActive(false);
            PurchaseButtons[6].SetActive(false);
            if (PlayerPrefs.GetInt("carpurchased3") >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[2].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);

                PurchaseButtons[2].SetActive(true);

            }
        }
        else if (CarsArray[5].activeInHierarchy)
        {
            CarsArray[4].SetActive(true);
            CarsArray[5].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
            PurchaseButtons[0].SetActive(false);
            PurchaseButtons[1].SetActive(false);
            PurchaseButtons[2].SetActive(false);
            PurchaseButtons[4].SetActive(false);
            PurchaseButtons[5].SetActive(false);
            PurchaseButtons[6].SetActive(false);
            if (PlayerPrefs.GetInt("carpurchased4") >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[3].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);
                PurchaseButtons[3].SetActive(true);
            }
        }
        else if (CarsArray[6].activeInHierarchy)
        {
            CarsArray[5].SetActive(true);
            CarsArray[6].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
            PurchaseButtons[0].SetActive(false);
            PurchaseButtons[1].SetActive(false);
            PurchaseButtons[3].SetActive(false);
            PurchaseButtons[2].SetActive(false);
            PurchaseButtons[5].SetActive(false);
            PurchaseButtons[6].SetActive(false);
            

            if (PlayerPrefs.GetInt("carpurchased5") >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[4].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);

                PurchaseButtons[4].SetActive(true);
                
            }
        }
        else if (CarsArray[7].activeInHierarchy)
        {
            // Stepping from car 7 back to car 6 shows the right button again, since it was hidden
            // while car 7, the last one, was on screen.
            CarsArray[6].SetActive(true);
            CarsArray[7].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
            PurchaseButtons[0].SetActive(false);
            PurchaseButtons[1].SetActive(false);
            PurchaseButtons[3].SetActive(false);
            PurchaseButtons[4].SetActive(false);
            PurchaseButtons[2].SetActive(false);
            PurchaseButtons[6].SetActive(false);

            if (PlayerPrefs.GetInt("carpurchased6") >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[5].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);
                PurchaseButtons[5].SetActive(true);
            }
        }

     
    }
   
    /// <summary>
    /// Moves the view up one car, mirroring leftButton: the first active car from index 0 upward is
    /// replaced by the next one, and that car's purchase flag decides between Go and its purchase
    /// button. With car 7 showing no branch matches, so the right button is hidden there.
    /// </summary>
    public void rightButton()
    {
        Asource.PlayOneShot(Aclip);
        if (CarsArray[0].activeInHierarchy)
        {
            // Leaving car 0 always enables the left button, since a lower car now exists.
            CarsArray[1].SetActive(true);
            CarsArray[0].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);

            PurchaseButtons[1].SetActive(false);
           
            PurchaseButtons[2].SetActive(false);
            PurchaseButtons[3].SetActive(false);
            PurchaseButtons[4].SetActive(false);
            PurchaseButtons[5].SetActive(false);
            PurchaseButtons[6].SetActive(false);

            
            // Car 1 uses the first purchase button; for example a stored 0 hides Go and shows
            // PurchaseButtons[0] with its 250-coin price.
            if (PlayerPrefs.GetInt("carpurchased1",0) >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[0].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);
                PurchaseButtons[0].SetActive(true);
            }
        }
        else if (CarsArray[1].activeInHierarchy)
        {
            CarsArray[2].SetActive(true);
            CarsArray[1].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
            PurchaseButtons[0].SetActive(false);

            
            PurchaseButtons[2].SetActive(false);
            PurchaseButtons[3].SetActive(false);
            PurchaseButtons[4].SetActive(false);
            PurchaseButtons[5].SetActive(false);
            PurchaseButtons[6].SetActive(false);

            
            if (PlayerPrefs.GetInt("carpurchased2") >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[1].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);

                PurchaseButtons[1].SetActive(true);

                
            }
        }
        else if (CarsArray[2].activeInHierarchy)
        {
            CarsArray[3].SetActive(true);
            CarsArray[2].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
            PurchaseButtons[0].SetActive(false);
            PurchaseButtons[1].SetActive(false);
            

            PurchaseButtons[3].SetActive(false);
            PurchaseButtons[4].SetActive(false);
            PurchaseButtons[5].SetActive(false);
            PurchaseButtons[6].SetActive(false);

            
            if (PlayerPrefs.GetInt("carpurchased3") >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[2].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);
                PurchaseButtons[2].SetActive(true);
            }
        }
        else if (CarsArray[3].activeInHierarchy)
        {
            CarsArray[4].SetActive(true);
            CarsArray[3].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
            PurchaseButtons[0].SetActive(false);
            PurchaseButtons[1].SetActive(false);
            PurchaseButtons[2].SetActive(false);
            

            PurchaseButtons[4].SetActive(false);
            PurchaseButtons[5].SetActive(false);
            PurchaseButtons[6].SetActive(false);
            if (PlayerPrefs.GetInt("carpurchased4") >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[3].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);
                PurchaseButtons[3].SetActive(true);
            }
        }
        else if (CarsArray[4].activeInHierarchy)
        {
            CarsArray[5].SetActive(true);
            CarsArray[4].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
            PurchaseButtons[0].SetActive(false);
            PurchaseButtons[1].SetActive(false);
            PurchaseButtons[2].SetActive(false);
            PurchaseButtons[3].SetActive(false);
            

            PurchaseButtons[5].SetActive(false);
            PurchaseButtons[6].SetActive(false);
            if (PlayerPrefs.GetInt("carpurchased5") >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[4].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);
                PurchaseButtons[4].SetActive(true);
            }
        }
        else if (CarsArray[5].activeInHierarchy)
        {
            CarsArray[6].SetActive(true);
            CarsArray[5].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
            PurchaseButtons[0].SetActive(false);
            PurchaseButtons[1].SetActive(false);
            PurchaseButtons[2].SetActive(false);
            PurchaseButtons[3].SetActive(false);
            PurchaseButtons[4].SetActive(false);
            
            PurchaseButtons[6].SetActive(false);
            
            if (PlayerPrefs.GetInt("carpurchased6") >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[5].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);
                PurchaseButtons[5].SetActive(true);
            }
        }
        else if (CarsArray[6].activeInHierarchy)
        {
            CarsArray[7].SetActive(true);
            CarsArray[6].SetActive(false);
            LeftButton.SetActive(true);
            // Car 7 is the last index, so the right button hides here and only leftButton can move
            // away.
            RightButton.SetActive(false);
            PurchaseButtons[0].SetActive(false);
            PurchaseButtons[1].SetActive(false);
            PurchaseButtons[2].SetActive(false);
            PurchaseButtons[3].SetActive(false);
            PurchaseButtons[4].SetActive(false);
            PurchaseButtons[5].SetActive(false);
            // The last car pairs with PurchaseButtons[6], the final entry in that array.
            if (PlayerPrefs.GetInt("carpurchased7") >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[6].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);
                PurchaseButtons[6].SetActive(true);
            }
        }



        
    }
   
    /// <summary>
    /// Buys car 1 for 250 coins. For example, a balance of 300 becomes 50, "carpurchased1" is set
    /// to 1, and the view swaps the purchase button for Go; a balance of 200 takes the failure path
    /// and nothing is deducted.
    /// </summary>
    public void Purchase1Func()
    {
        Asource.PlayOneShot(Aclip);
        if (PlayerPrefs.GetInt("coins",0) >= 250)
        {
            // The balance is read a second time here for the subtraction; the check above
            // guarantees it is at least the price, so the stored result never goes below zero.
            PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-250);
            PlayerPrefs.SetInt("carpurchased1",1);
            PurchaseButtons[0].SetActive(false);
            GoButton.SetActive(true);
        }
        else
        {
            // On too few coins the garage closes and the warning panel opens; the cars are
            // switched off separately so none stays visible and OnEnable can start again from car
            // 0 alone.
            Garage.SetActive(false);
            NotEnoughPrice.SetActive(true);

            for (int i = 0; i <= 7; i++)
            {
                CarsArray[i].SetActive(false);
            }

        }
    }
   
    /// <summary>
    /// Same flow as Purchase1Func for car 2 at 500 coins; prices rise by 250 per car, so car N
    /// costs 250 × N.
    /// </summary>
    public void Purchase2Func()
    {
        Asource.PlayOneShot(Aclip);
        if (PlayerPrefs.GetInt("coins",0) >= 500)
        {
            PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-500);
            PlayerPrefs.SetInt("carpurchased2",1);
            PurchaseButtons[1].SetActive(false);
            GoButton.SetActive(true);
        }
        else
        {
            Garage.SetActive(false);
            NotEnoughPrice.SetActive(true);
           
            for (int i = 0; i <= 7; i++)
            {
                CarsArray[i].SetActive(false);
            }
           
        }
    }
  
    /// <summary>
    /// Car 3 at 750 coins; success sets "carpurchased3" and hides PurchaseButtons[2].
    /// </summary>
    public void Purchase3Func()
    {
        Asource.PlayOneShot(Aclip);
        if (PlayerPrefs.GetInt("coins",0) >= 750)
        {
            PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-750);
            PlayerPrefs.SetInt("carpurchased3",1);
            PurchaseButtons[2].SetActive(false);
            GoButton.SetActive(true);
        }
        else
        {
            Garage.SetActive(false);
            NotEnoughPrice.SetActive(true);
            
            for (int i = 0; i <= 7; i++)
            {
                CarsArray[i].SetActive(false);
            }
          
        }
    }
   
    /// <summary>
    /// Car 4 at 1000 coins; the failure path matches the other purchase handlers.
    /// </summary>
    public void Purchase4Func()
    {
        Asource.PlayOneShot(Aclip);
        if (PlayerPrefs.GetInt("coins",0) >= 1000)
        {
            PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-1000);
            PlayerPrefs.SetInt("carpurchased4",1);
            PurchaseButtons[3].SetActive(false);
            GoButton.SetActive(true);
        }
        else
        {
            Garage.SetActive(false);
            NotEnoughPrice.SetActive(true);
           
            for (int i = 0; i <= 7; i++)
            {
                CarsArray[i].SetActive(false);
            }
          
        }
    }
   
    /// <summary>
    /// Car 5 at 1250 coins, tied to PurchaseButtons[4] and "carpurchased5".
    /// </summary>
    public void Purchase5Func()
    {
        Asource.PlayOneShot(Aclip);
        if (PlayerPrefs.GetInt("coins",0) >= 1250)
        {
            PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-1250);
            PlayerPrefs.SetInt("carpurchased5",1);
            PurchaseButtons[4].SetActive(false);
            GoButton.SetActive(true);
        }
        else
        {
            Garage.SetActive(false);
            NotEnoughPrice.SetActive(true);
           
            for (int i = 0; i <= 7; i++)
            {
                CarsArray[i].SetActive(false);
            }
           
        }
    }
  
    /// <summary>
    /// Car 6 at 1500 coins, tied to PurchaseButtons[5] and "carpurchased6".
    /// </summary>
    public void Purchase6Func()
    {
        Asource.PlayOneShot(Aclip);
        if (PlayerPrefs.GetInt("coins",0) >= 1500)
        {
            PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-1500);
            PlayerPrefs.SetInt("carpurchased6",1);
            PurchaseButtons[5].SetActive(false);
            GoButton.SetActive(true);
        }
        else
        {
            Garage.SetActive(false);
            NotEnoughPrice.SetActive(true);
            
            for (int i = 0; i <= 7; i++)
            {
                CarsArray[i].SetActive(false);
            }
           
        }
    }
  
    /// <summary>
    /// Car 7, the last, at 1750 coins; a balance of exactly 1750 passes the check and leaves 0.
    /// </summary>
    public void Purchase7Func()
    {
        Asource.PlayOneShot(Aclip);
        if (PlayerPrefs.GetInt("coins",0) >= 1750)
        {
            PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-1750);
            PlayerPrefs.SetInt("carpurchased7",1);
            PurchaseButtons[6].SetActive(false);
            GoButton.SetActive(true);
        }
        else
        {
            Garage.SetActive(false);
            NotEnoughPrice.SetActive(true);
            
            for (int i = 0; i <= 7; i++)
            {
                CarsArray[i].SetActive(false);
            }
           
        }
    }
    /// <summary>
    /// Saves the chosen car and moves on to level selection. The chain writes the index of the
    /// first active car to "car"; if no car is active, the stored value is left as it was.
    /// </summary>
    public void goButton()
    {
        Asource.PlayOneShot(Aclip);
        if(CarsArray[0].activeInHierarchy)
            PlayerPrefs.SetInt("car",0);
        else if (CarsArray[1].activeInHierarchy)
            PlayerPrefs.SetInt("car",1);
        else if (CarsArray[2].activeInHierarchy)
            PlayerPrefs.SetInt("car",2);
        else if (CarsArray[3].activeInHierarchy)
            PlayerPrefs.SetInt("car",3);
        else if (CarsArray[4].activeInHierarchy)
            PlayerPrefs.SetInt("car",4);
        else if (CarsArray[5].activeInHierarchy)
            PlayerPrefs.SetInt("car",5);
        else if (CarsArray[6].activeInHierarchy)
            PlayerPrefs.SetInt("car",6);
        else if (CarsArray[7].activeInHierarchy)
            PlayerPrefs.SetInt("car",7);
        
        // Closing the garage before hiding the cars does not matter for the saved value, since
        // "car" is already written by this point.
        Garage.SetActive(false);
        LevelSelectionPanel.SetActive(true);

        // All eight cars are hidden so that reopening the garage starts from car 0 alone.
        for (int i = 0; i <= 7; i++)
        {
            CarsArray[i].SetActive(false);
        }
    }

}
