// Stand-in for the interstitial-ad plug-in (not its code): the scene puts it on the trigger's
// object, where Prebacaj's SendMessage reaches it. No ad is fetched or shown: each call prints.
using UnityEngine;

public class Interstitial : MonoBehaviour
{
    public void CallRequestInterstitial()
    {
        Engine.Print("ad interstitial requested");
    }

    public void CallInterstitialShow()
    {
        Engine.Print("ad interstitial shown");
    }
}
