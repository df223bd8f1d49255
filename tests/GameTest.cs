using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene from wiped saves, in English.
public abstract class GameTest
{
	protected readonly StringWriter screen = new StringWriter();

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
		Console.SetOut(screen);
		PlayerPrefs.DeleteAll();
	}

	protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
	protected static AppManager App => Find<AppManager>();
	protected static Player Pet => Find<Player>();
	protected static DialogManager Dialog => DialogManager.Instance;
	protected static int Ads => Find<NendAdManager>().interstitialsShown;
	protected static int Pellets => Host.objects.Count(o => o.name == "food");

	protected static void WithPet()
	{
		PlayerPrefs.SetInt("firstBootFlag", 1);
		PlayerPrefs.SetInt("playerType", 2);
	}

	protected static void DaysAgo(string key, double days) => SavedTime.Set(key, DateTime.UtcNow.AddDays(-days));

	protected static void Play(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Command(command);
		}
	}
}
