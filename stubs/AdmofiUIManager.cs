// Stand-in for the ad SDK's manager: it shows no ad, prints which one was asked for and grants
// nothing by itself.
using UnityEngine;

public class AdmofiUIManager : MonoBehaviour
{
    public void AdShowInterstial()
    {
        System.Console.WriteLine("ad: interstitial");
    }

    public void AdShowIncentivise()
    {
        System.Console.WriteLine("ad: rewarded video");
    }
}
