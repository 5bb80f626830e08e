// Stand-in for Google Mobile Ads: no ad network. The demo script prints that an interstitial was
// shown; the Api types are empty, since the interfaces in src/GoogleMobileAds/Common only name them.
using System;
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void ShowInterstitial() => print("Interstitial ad shown");
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdSize
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
