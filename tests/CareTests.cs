/*
 * Plays feeding, water changes, growth and death through Program's commands and checks the saves,
 * the on-screen texts and the stub ad count.
 */
using System;
using UnityEngine;
using Xunit;

public class CareTests : GameTest
{
	[Fact]
	public void APelletAtThePointerIsEatenAndOneThatSinksIsRemoved()
	{
		WithPet();
		Program.Start();
		string hungry = Find<FoodManager>().foodText.text;
		Play("pointer 0 -9", "feed", "pointer 2 4", "feed");
		// One of the two pellets is left and the fullness text changed, so the other one was
		// eaten.
		Assert.Equal(1, Pellets);
		string fed = Find<FoodManager>().foodText.text;
		Assert.NotEqual(hungry, fed);

		// A few falling at once, and no more.
		Play("pointer 9 -9", "feed", "feed", "feed");
		// One pellet was still falling, so only two of the three feeds drop a pellet: DropFood
		// stops at MAX_CURRENT_FOOD of 3.
		Assert.Equal(3, Pellets);
		Play("wait 90");
		Assert.Equal(0, Pellets);
		Assert.Equal(fed, Find<FoodManager>().foodText.text);
		// The sunk pellets left the fullness as it was and freed the count, so three drops work
		// again.
		Play("feed", "feed", "feed");
		Assert.Equal(3, Pellets);
	}

	[Fact]
	public void AWaterChangeCleansTheWaterAndBeforeDaySevenShowsAnAd()
	{
		WithPet();
		DaysAgo("waterChangeTime", 10);
		Program.Start();

		// Each frame moves the change one step: from WATER_CHANGE to WATER_CHANGE_END, then to
		// NORMAL with the Completed dialog.
		App.state = AppManager.STATE.WATER_CHANGE;
		Host.Frame(1f / 60);
		Assert.Equal(AppManager.STATE.WATER_CHANGE_END, App.state);
		Host.Frame(1f / 60);
		Assert.Equal(AppManager.STATE.NORMAL, App.state);
		Assert.Equal("Completed!", Dialog.titleText.text);
		Play("ok");
		Assert.Equal(1, Ads);
		// Half of LIFE_DAYS is 7 days, so more than 6.99 days to half quality means the change
		// time was reset to now.
		Assert.True(Find<WaterManager>().getHalfWaterQualitySeconds() > TimeSpan.FromDays(6.99).TotalSeconds);
	}

	[Fact]
	public void AColdStartShowsTheGrowthAndAResumeOnlyResizes()
	{
		WithPet();
		DaysAgo("growStartTime", 3);
		Program.Start();
		// A start 3 days ago gives day 4 and scale (1 + 0.1 * 3) / 1 = 1.3; 4 is over max(0, 1),
		// so the growth dialog opens.
		Assert.Equal("Day 4", Find<GrowManager>().dayText.text);
		Assert.Equal(1.3, Pet.transform.localScale.x, 3);
		Assert.Equal("Day 4", Dialog.titleText.text);
		Assert.True(Dialog.panel.activeSelf);
		Play("ok");
		Assert.Equal(AppManager.STATE.NORMAL, App.state);

		DaysAgo("growStartTime", 4);
		Play("pause", "resume");
		Assert.Equal(1.4, Pet.transform.localScale.x, 3);
		Assert.False(Dialog.panel.activeSelf);
	}

	[Theory]
	[InlineData("yes", 1, 1.1)]
	[InlineData("no", 0, 2.2)]
	public void APetTooBigForItsTankOffersABiggerOne(string answer, int poolLv, double scale)
	{
		// Day 13 gives scale 2.2, which is over MAX_SCALE 2, so a bigger tank is offered; yes
		// raises poolLv to 1 and the scale to 2.2 / 2 = 1.1, while no keeps 2.2.
		WithPet();
		DaysAgo("growStartTime", 12);
		Program.Start();
		Play("ok", "pause", "resume");
		Assert.Equal(AppManager.STATE.WAITING, App.state);
		Play(answer);
		Assert.Equal(AppManager.STATE.NORMAL, App.state);
		Assert.Equal(poolLv, PlayerPrefs.GetInt("poolLv"));
		Assert.Equal(scale, Pet.transform.localScale.x, 3);
	}

	[Theory]
	[InlineData("waterChangeTime", 15)]
	[InlineData("foodEmptyTime", 1)]
	public void APetLeftTooLongDiesAndOkStartsAgain(string key, double daysAgo)
	{
		WithPet();
		DaysAgo(key, daysAgo);
		Program.Start();
		Assert.False(App.uiCanvas.activeSelf);
		Assert.False(App.player.activeSelf);
		Assert.Contains(Define.PLAYER_NAMES[2], Dialog.titleText.text);

		// The state is read straight after the resume, before any frame runs; a dead pet gets no
		// notices scheduled.
		Play("pause");
		Host.Pause(false);
		Assert.Equal(AppManager.STATE.CANT_UPDATE_WAITING, App.state);
		Assert.Empty(Notification.scheduled);
		Play("ok");
		Assert.Equal(0, PlayerPrefs.GetInt("playerType"));
		Assert.NotNull(Find<PlayerSelectPanel>());
		Assert.Equal(AppManager.STATE.NORMAL, App.state);
	}
}
