// Stand-in for the ad service: there is no ad network here, so no ad is ever up and none is shown.
using UnityEngine;

public static class MyAdvertisement
{
	public static bool isAd () { return false; }
	public static void ShowFullNormal () { }
	public static void ExitGame () { Application.Quit (); }
}
