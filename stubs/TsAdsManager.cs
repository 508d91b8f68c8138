// Stands in for the ads and store manager: each call prints its name, and no ad or store is reached.
using System;
using System.Runtime.CompilerServices;

public static class TsAdsManager
{
    public static void HideAdmob() => Say();
    public static void VisibleAdmob() => Say();
    public static void InitializeAdmobInterstitial() => Say();
    public static void ShowAdmobInterstitial() => Say();
    public static void ShowUnityAd() => Say();
    public static void RateUs() => Say();

    static void Say([CallerMemberName] string name = null) => Console.WriteLine("TsAdsManager." + name);
}
