/*
 * Keeps water quality as the time of the last change and reads everything as the seconds from now
 * to that time plus some days. The colour moves from dirty to clean by the share of LIFE_DAYS
 * still left, and changeWater saves the new time before moving AppManager on to WATER_CHANGE_END.
 */
using System;
using UnityEngine;

public class WaterManager : MonoBehaviour
{
	public SpriteRenderer water;

	private string changeTimeSaveKey = "waterChangeTime";
	// The quality falls from clean at the last change to nothing after LIFE_DAYS; the near-death notice comes a day before.
	private double LIFE_DAYS = 14;
	private double NEAR_DEATH_DAYS = 13;
	private Color cleanColor = new Color(0.6f, 0.85f, 1f);
	private Color dirtyColor = new Color(0.4f, 0.45f, 0.2f);

	public void updateWaterColor()
	{
		// Water changed 10 days ago gives 4/14, about 0.29 of the way from dirty to clean; after
		// 14 days the fraction drops below 0, and Lerp clamps it to dirty.
		water.color = Color.Lerp(dirtyColor, cleanColor, (float)(getSecondsUntil(LIFE_DAYS) / TimeSpan.FromDays(LIFE_DAYS).TotalSeconds));
	}

	public bool isAlive() => getSecondsUntil(LIFE_DAYS) > 0;

	public void changeWater()
	{
		SetWaterClean();
		FindObjectOfType<AppManager>().state = AppManager.STATE.WATER_CHANGE_END;
	}

	public void SetWaterClean()
	{
		SavedTime.Set(changeTimeSaveKey, DateTime.UtcNow);
		updateWaterColor();
	}

	public double getHalfWaterQualitySeconds() => getSecondsUntil(LIFE_DAYS / 2);

	public double getNearDeathWaterQualitySeconds() => getSecondsUntil(NEAR_DEATH_DAYS);

	/// <summary>
	/// With no saved record, Get saves now as the change time, so a first reading counts from a
	/// fresh change.
	/// </summary>
	private double getSecondsUntil(double days) => (SavedTime.Get(changeTimeSaveKey, DateTime.UtcNow).AddDays(days) - DateTime.UtcNow).TotalSeconds;
}
