using System;

/// <summary>
/// Stand-in for the ad service: it shows no ad and prints what was asked of it.
/// </summary>
public class Ads
{
    static readonly Ads instance = new Ads();

    public static Ads GetInstance() => instance;

    public void ShowInterstitialFirst() => Console.WriteLine("[ads] interstitial asked for, none shown");

    public void ShowVideoFirst() => Console.WriteLine("[ads] video asked for, none shown");

    public void ChangeBannerPosition(int position) => Console.WriteLine("[ads] banner moved to position " + position);
}
