using System;
using System.Globalization;
using UnityEngine;

// A time kept in PlayerPrefs in the round-trip form, which reads back the same in any culture.
public static class SavedTime
{
	// A missing record starts at ifMissing and is saved.
	public static DateTime Get(string key, DateTime ifMissing)
	{
		if (PlayerPrefs.GetString(key) == "")
		{
			Set(key, ifMissing);
		}
		return DateTime.Parse(PlayerPrefs.GetString(key), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
	}

	public static void Set(string key, DateTime time) => PlayerPrefs.SetString(key, time.ToString("o"));
}
