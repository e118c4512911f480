using UnityEngine;

/// <summary>
/// The player's blade. Holds the coin balance read from PlayerPrefs "coins" and counts the wickets
/// lost in a tournament.
/// </summary>
public class Blade : MonoBehaviour {

    public int coins;
    public int wickets;

	void Start () {
        CoinsSet ();
	}

    public void CoinsSet()
    {
        coins = PlayerPrefs.GetInt ("coins");
    }

    /// <summary>
    /// Readies the blade for a new life after a paid continue, which has just changed the balance.
    /// </summary>
    public void ResetData()
    {
        CoinsSet ();
    }

    public void ResetData_Wicket()
    {
        wickets++;
        ResetData ();
    }
}
