// Stand-in for the phone's share sheet: it keeps and prints what was shared.
using UnityEngine;

public static class SocialConnector
{
	public static (string text, string url, string imagePath) shared;

	public static void Share(string text, string url, string imagePath)
	{
		shared = (text, url, imagePath);
		Debug.Log("[share] " + text + " " + url + " " + imagePath);
	}
}
