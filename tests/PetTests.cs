/*
 * Plays choosing a pet, sharing a picture and the review prompt through Program's commands on the
 * stub engine.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PetTests : GameTest
{
	[Fact]
	public void AChosenPetIsConfirmedTaughtAndKept()
	{
		DaysAgo("waterChangeTime", 10);
		Program.Start();
		Play("select 0");
		Assert.False(Dialog.panel.activeSelf);
		// Answering no keeps the panel and leaves the type at NONE.
		Play("select 2", "no");
		Assert.NotNull(Find<PlayerSelectPanel>());
		Assert.Equal(Player.TYPE.NONE, Pet.GetPlayerType());

		Play("select 2", "yes");
		Assert.Equal(Player.TYPE.RYUKIN, Pet.GetPlayerType());
		// Ryukin is id 2, so its sprite is sprites[1].
		Assert.Equal("ryukin", Pet.GetComponent<SpriteRenderer>().sprite.name);
		string firstPage = Dialog.titleText.text;
		Play("ok");
		Assert.True(Dialog.panel.activeSelf);
		Assert.NotEqual(firstPage, Dialog.titleText.text);
		Play("ok");
		Assert.False(Dialog.panel.activeSelf);
		// The water saved as 10 days old was reset when the pet was chosen.
		Assert.True(Find<WaterManager>().getHalfWaterQualitySeconds() > TimeSpan.FromDays(6.99).TotalSeconds);
		Assert.Equal(AppManager.STATE.NORMAL, App.state);
		Assert.Null(Find<PlayerSelectPanel>());

		// After a reload, Player.Start restores the sprite and removes the panel.
		Program.Start();
		Assert.Equal("ryukin", Pet.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Null(Find<PlayerSelectPanel>());
	}

	[Fact]
	public void APictureHidesTheButtonsAndSharesTheImageWithThePetsName()
	{
		WithPet();
		Program.Start();
		Play("picture");
		Assert.Contains("[buttons] hidden", screen.ToString());
		Assert.True(App.buttons.activeSelf);
		Assert.Equal(AppManager.STATE.NORMAL, App.state);
		// [p1] became the pet's name, and the store link follows on a new line.
		Assert.Equal("I'm raising my Ryukin!\n" + Define.AN_STORE_URL, SocialConnector.shared.text);
		Assert.True(File.Exists(SocialConnector.shared.imagePath));
	}

	[Fact]
	public void FromDaySevenAWaterChangeAsksForAReviewUntilOneIsAccepted()
	{
		WithPet();
		DaysAgo("growStartTime", 7);
		// Day 8 with dispDay 8 leaves no growth dialog; the seed makes the prompt come after the
		// same number of changes on every run.
		PlayerPrefs.SetInt("dispDay", 8);
		Program.Start();
		UnityEngine.Random.InitState(2);
		string reviewFlag = "reviewFlag" + Define.BUNDLE_VERSION;

		int changes = ChangesUntilTheReviewPrompt();
		// Each change that brought no prompt showed the interstitial.
		Assert.Equal(changes - 1, Ads);
		Play("no");
		Assert.Equal(0, PlayerPrefs.GetInt(reviewFlag));
		Assert.Equal(changes - 1, Ads);

		changes += ChangesUntilTheReviewPrompt();
		Play("yes");
		Assert.Equal(1, PlayerPrefs.GetInt(reviewFlag));
		Assert.Contains("[browser] " + Define.AN_STORE_URL, screen.ToString());

		for (int i = 1; i <= 3; i++)
		{
			Play("water", "ok");
			// Two prompted changes showed no ad, so after i more changes the count is changes - 2
			// + i.
			Assert.Equal(changes - 2 + i, Ads);
		}
	}

	int ChangesUntilTheReviewPrompt()
	{
		// The ok closes each change's Completed dialog, so a panel still shown is the review
		// prompt; 40 tries bound the loop.
		for (int changes = 1; changes <= 40; changes++)
		{
			Play("water", "ok");
			if (Dialog.panel.activeSelf)
			{
				Assert.Equal(Define.REVIEW_DIALOG_TITLE, Dialog.titleText.text);
				return changes;
			}
		}
		throw new Exception("no review prompt");
	}
}
