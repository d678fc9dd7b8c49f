// Stand-in for the game's Heyzap ads control (HeyzapAdsControl): there are no ads here, so each
// call prints what it would show ("Ad: ..."). Own code.
using System;

public static class HeyzapAdsControl
{
    public static void StartAds()
    {
        Console.WriteLine("Ad: start");
    }

    public static void ShowAds()
    {
        Console.WriteLine("Ad: interstitial");
    }

    public static void ShowInventivizedAds()
    {
        Console.WriteLine("Ad: rewarded video");
    }
}
