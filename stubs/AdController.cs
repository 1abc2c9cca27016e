// Stand-in for the ad network, which is not part of this project: it shows no ad, it only prints
// that one was asked for.
using System;

public class AdController
{
    public void showAds()
    {
        Console.WriteLine("[ads] an ad was asked for (stand-in: none shown)");
    }
}
