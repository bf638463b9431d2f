// Stand-in for the ad service's banner component: no network; it prints what the ad network would
// show and keeps whether a banner is up.
using System;
using UnityEngine;

public class AdBanner : MonoBehaviour
{
    public static AdBanner current;

    public bool bannerIsUp;

    void Awake()
    {
        current = this;
    }

    public void ShowBanner()
    {
        bannerIsUp = true;
        Console.WriteLine("[ads] banner shown");
    }

    public void HideBanner()
    {
        bannerIsUp = false;
        Console.WriteLine("[ads] banner hidden");
    }

    public void ShowInterstital()
    {
        Console.WriteLine("[ads] interstitial shown");
    }
}
