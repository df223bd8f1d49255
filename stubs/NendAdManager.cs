// Stand-in for the nend ad network's plug-in: no ad server; it counts and prints each interstitial.
using UnityEngine;

public class NendAdManager : MonoBehaviour
{
	public int interstitialsShown;

	public void ShowInterstitial()
	{
		interstitialsShown++;
		Debug.Log("[ad] interstitial " + interstitialsShown);
	}
}
