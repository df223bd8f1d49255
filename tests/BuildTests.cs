/*
 * Checks the first boot, the ad timer and the pause notices by driving Program's scene through the
 * stub Host, starting from saves that GameTest has wiped.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildTests : GameTest
{
	[Fact]
	public void FirstBootGoesNewThenNormalAndAReloadGoesStart()
	{
		Program.Start();
		// With no pet chosen yet, only NEW leads on to NORMAL.
		Assert.Equal(AppManager.STATE.NORMAL, App.state);
		Assert.Equal(1, PlayerPrefs.GetInt("firstBootFlag"));
		Assert.Contains("[AudioManager] playing main, looped", screen.ToString());

		// firstBootFlag is saved now, so the second start begins at START.
		Program.Start();
		Assert.Equal(AppManager.STATE.START, App.state);
	}

	[Fact]
	public void AnInterstitialNeeds45UnbrokenSecondsOfNormal()
	{
		Program.Start();
		// The picture breaks the run of NORMAL, so neither 30 s stretch reaches 45; 16 more
		// seconds take the second stretch to about 46.
		Play("wait 30", "picture", "wait 30");
		Assert.Equal(0, Ads);
		Play("wait 16");
		Assert.Equal(1, Ads);
	}

	[Fact]
	public void PauseSchedulesTheNoticesStillAheadAndResumeClearsThem()
	{
		WithPet();
		DaysAgo("waterChangeTime", 1);
		DaysAgo("foodEmptyTime", -8);
		Program.Start();

		Host.Pause(true);
		// Food empty in 8 days gives hungry at 8 - 4 = 4 and near death at 7; water changed a day
		// ago gives half quality at 6 and near death at 12.
		AssertNotices(4, 7, 6, 12);

		// Below half full, the hungry notice is past and skipped.
		DaysAgo("foodEmptyTime", -3);
		Host.Pause(true);
		AssertNotices(2, 6, 12);

		Host.Pause(false);
		Assert.Equal(AppManager.STATE.RESUME, App.state);
		Host.Frame(1f / 60);
		Assert.Empty(Notification.scheduled);
		Assert.Equal(AppManager.STATE.NORMAL, App.state);
	}

	static void AssertNotices(params double[] days)
	{
		// The ids must run 0, 1, 2 and so on in scheduling order, with no gaps.
		Assert.Equal(Enumerable.Range(0, days.Length), Notification.scheduled.Select(notice => notice.id));
		Assert.Equal(days, Notification.scheduled.Select(notice => Math.Round(TimeSpan.FromSeconds(notice.seconds).TotalDays, 2)));
	}
}
