// Stand-in for the ad service: it only logs what it is asked.
using UnityEngine;

public class AdStandIn : MonoBehaviour
{
	public void RequestSmartBanner() => Debug.Log("[ad] RequestSmartBanner");
	public void DestroySmartBanner() => Debug.Log("[ad] DestroySmartBanner");
	public void RequestInterstitialLoad() => Debug.Log("[ad] RequestInterstitialLoad");
	public void RequestInterstitialShow() => Debug.Log("[ad] RequestInterstitialShow");
}
