// Stand-in for the Google Mobile Ads script that each scene holds: showing an interstitial prints a line.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {

	public class GoogleMobileAdsDemoScript : MonoBehaviour {

		public void ShowInterstitial() {
			Console.WriteLine("AdMob interstitial shown");
		}
	}
}
