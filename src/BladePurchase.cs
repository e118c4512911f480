/*
 * Runs a six-blade shop screen from PlayerPrefs. Keys "Purchase1" to "Purchase6" mark ownership,
 * "coins" holds the balance and "Blade" holds the zero-based index of the chosen blade. Each
 * public BladeN method stores a one-based number in bladeNumber and calls Check. Check buys the
 * blade if the balance covers its price, selects it if it is already owned, or shows the
 * low-balance object. Check always ends with CheckFirst, which rebuilds the labels and coin count
 * from PlayerPrefs, so the stored values decide what is shown.
 */
using UnityEngine;
using UnityEngine.UI;


public class BladePurchase : MonoBehaviour {
    /// <summary>
    /// One-based blade number written by the BladeN methods and read only by Check, so it must be
    /// set before Check runs.
    /// </summary>
    private int bladeNumber;
    /// <summary>
    /// Action labels per blade, set to "SELECT" or "SELECTED".
    /// </summary>
    public Text Blade1Text;
    public Text Blade2Text;
    public Text Blade3Text;
    public Text Blade4Text;
    public Text Blade5Text;
    public Text Blade6Text;
    /// <summary>
    /// Ownership labels per blade, set to "OWNED" once the matching Purchase key is above zero.
    /// </summary>
    public Text Blade1TextS;
    public Text Blade2TextS;
    public Text Blade3TextS;
    public Text Blade4TextS;
    public Text Blade5TextS;
    public Text Blade6TextS;
    /// <summary>
    /// Activated by LowBalance when a purchase can't be paid for; nothing in this class deactivates
    /// it.
    /// </summary>
    public GameObject lowninjacoin;
    public Text coins;
    void Start () {
        // Blade 1 is the free one, owned from the first run.
        PlayerPrefs.SetInt ("Purchase1", 1);
        // Runs after Purchase1 is granted so that blade 1 shows as owned on the very first run.
        CheckFirst ();
    }
    /// <summary>
    /// The ownership pass runs before the selection pass. It rewrites the previously selected
    /// blade's label back to "SELECT", and only blades that are owned can be selected, so
    /// afterwards exactly one label reads "SELECTED".
    /// </summary>
    void CheckFirst()
    {
        coins.text = "" + PlayerPrefs.GetInt ("coins");
        if (PlayerPrefs.GetInt ("Purchase1") > 0) {
            Blade1Text.text = "SELECT";
            Blade1TextS.text = "OWNED";
        }
        if (PlayerPrefs.GetInt ("Purchase2") > 0) {
            Blade2Text.text = "SELECT";
            Blade2TextS.text = "OWNED";
        }
        if (PlayerPrefs.GetInt ("Purchase3") > 0) {
            Blade3Text.text = "SELECT";
            Blade3TextS.text = "OWNED";
        }
        if (PlayerPrefs.GetInt ("Purchase4") > 0) {
            Blade4Text.text = "SELECT";
            Blade4TextS.text = "OWNED";
        }
        if (PlayerPrefs.GetInt ("Purchase5") > 0) {
            Blade5Text.text = "SELECT";
            Blade5TextS.text = "OWNED";
        }
        if (PlayerPrefs.GetInt ("Purchase6") > 0) {
            Blade6Text.text = "SELECT";
            Blade6TextS.text = "OWNED";
        }
        // A missing "Blade" key reads as 0, so blade 1 shows as selected by default; a value
        // outside 0 to 5 marks none.
        if (PlayerPrefs.GetInt ("Blade") == 0) {
            Blade1Text.text = "SELECTED";
        } else if (PlayerPrefs.GetInt ("Blade") == 1) {
            Blade2Text.text = "SELECTED";
        }else if (PlayerPrefs.GetInt ("Blade") == 2) {
            Blade3Text.text = "SELECTED";
        }else if (PlayerPrefs.GetInt ("Blade") == 3) {
            Blade4Text.text = "SELECTED";
        }else if (PlayerPrefs.GetInt ("Blade") == 4) {
            Blade5Text.text = "SELECTED";
        }else if (PlayerPrefs.GetInt ("Blade") == 5) {
            Blade6Text.text = "SELECTED";
        }
    }
	void Update () {
	}
    /// <summary>
    /// One public entry point per blade; each one only sets the number and defers to Check.
    /// </summary>
    public void Blade1()
    {
        bladeNumber = 1;
        Check ();
    }
    public void Blade2()
    {
        bladeNumber = 2;
        Check ();
    }
    public void Blade3()
    {
        bladeNumber = 3;
        Check ();
    }
    public void Blade4()
    {
        bladeNumber = 4;
        Check ();
    }
    public void Blade5()
    {
        bladeNumber = 5;
        Check ();
    }
    public void Blade6()
    {
        bladeNumber = 6;
        Check ();
    }
    void Check()
    {
        // Cases 2 to 6 share one pattern with prices doubling: 500, 1000, 2000, 4000 and 8000. For
        // example, with 1200 coins, Blade3 leaves 200 coins, sets Purchase3 to 1 and Blade to 2.
        switch(bladeNumber)
        {
        case 1:
            // Blade 1 has no price, so while Purchase1 is 0 a press changes nothing.
            if (PlayerPrefs.GetInt ("Purchase1") == 0) {
               
            } else {
                Blade1Text.text = "SELECTED";
                PlayerPrefs.SetInt ("Blade", 0);
            }


            break;
        case 2:
            if (PlayerPrefs.GetInt ("Purchase2") == 0) {
                // The check uses >=, so a balance of exactly 500 buys the blade and leaves 0.
                if (PlayerPrefs.GetInt ("coins") >= 500) {
                    // The price is debited, the blade selected and ownership recorded together, so
                    // a failed check leaves all keys untouched.
                    PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins") - 500);
                    Blade2TextS.text = "OWNED";
                    Blade2Text.text = "SELECTED";
                    PlayerPrefs.SetInt ("Blade", 1);
                    PlayerPrefs.SetInt ("Purchase2", 1);
                }else{
                    LowBalance();
                }
            } else {
                Blade2Text.text = "SELECTED";
                PlayerPrefs.SetInt ("Blade", 1);
            }
            break;

        case 3:
            if (PlayerPrefs.GetInt ("Purchase3") == 0) {
                if (PlayerPrefs.GetInt ("coins") >= 1000) {
                    PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins") - 1000);
                    Blade3TextS.text = "OWNED";
                    Blade3Text.text = "SELECTED";
                    PlayerPrefs.SetInt ("Blade", 2);
                    PlayerPrefs.SetInt ("Purchase3", 1);
                }else{
                    LowBalance();
                }
            } else {
                Blade3Text.text = "SELECTED";
                PlayerPrefs.SetInt ("Blade", 2);
            }
            break;

            case 4:
            if (PlayerPrefs.GetInt ("Purchase4") == 0) {
                if (PlayerPrefs.GetInt ("coins") >= 2000) {
                    PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins") - 2000);
                    Blade4TextS.text = "OWNED";
                    Blade4Text.text = "SELECTED";
                    PlayerPrefs.SetInt ("Blade", 3);
                    PlayerPrefs.SetInt ("Purchase4", 1);
                }else{
                    LowBalance();
                }
            } else {
                Blade4Text.text = "SELECTED";
                PlayerPrefs.SetInt ("Blade", 3);
            }
            break;

            case 5:
            if (PlayerPrefs.GetInt ("Purchase5") == 0) {
                if (PlayerPrefs.GetInt ("coins") >= 4000) {
                    PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins") - 4000);
                    Blade5TextS.text = "OWNED";
                    Blade5Text.text = "SELECTED";
                    PlayerPrefs.SetInt ("Blade", 4);
                    PlayerPrefs.SetInt ("Purchase5", 1);
                }else{
                    LowBalance();
                }
            } else {
                Blade5Text.text = "SELECTED";
                PlayerPrefs.SetInt ("Blade", 4);
            }
            break;

            case 6:
            if (PlayerPrefs.GetInt ("Purchase6") == 0) {
                if (PlayerPrefs.GetInt ("coins") >= 8000) {
                    PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins") - 8000);
                    Blade6TextS.text = "OWNED";
                    Blade6Text.text = "SELECTED";
                    PlayerPrefs.SetInt ("Blade", 5);
                    PlayerPrefs.SetInt ("Purchase6", 1);
                }else{
                    LowBalance();
                }
            } else {
                Blade6Text.text = "SELECTED";
                PlayerPrefs.SetInt ("Blade", 5);
            }
            break;
        }
        // Runs after every case, including a failed purchase, so the coin text and labels match
        // the stored values.
        CheckFirst ();
    }
    /// <summary>
    /// Only reveals the warning object; no coins or keys change.
    /// </summary>
    void LowBalance()
    {
        lowninjacoin.SetActive (true);
    }

}
