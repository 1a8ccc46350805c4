/*
 * Sets up the Appodeal ad SDK at scene start for video ads, skipping its location permission
 * check.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.Analytics;

public class InitGame : MonoBehaviour {
	
	void Start () 
	{
		string appKey = "YOUR_APPODEAL_APP_KEY";

		Appodeal.disableLocationPermissionCheck();
		Appodeal.confirm(Appodeal.VIDEO);
		Appodeal.initialize(appKey, 134);
	}
	

	void Update () 
	{
	
	}
}
