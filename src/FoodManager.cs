using System;
using UnityEngine;
using UnityEngine.UI;

public class FoodManager : MonoBehaviour
{
	public Text foodText;

	private bool isLangJa = Application.systemLanguage == SystemLanguage.Japanese;
	// The fullness gauge is saved as the time it runs empty, which holds the fullness and its time in one value.
	private string emptyTimeSaveKey = "foodEmptyTime";
	// A full gauge lasts FULL_DAYS: hungry at half, near death a day before empty. A new pet starts a little hungry.
	private double FULL_DAYS = 8;
	private double NEAR_DEATH_DAYS = 1;
	private double NEW_PLAYER_DAYS = 3;
	private double FOOD_DAYS = 1;
	private int MAX_CURRENT_FOOD = 3;
	private float DROP_Y = 4f;
	private int currentFood;

	public void updateFoodText()
	{
		foodText.text = (isLangJa ? "満腹度 " : "Fullness ") + (int)Math.Ceiling(100 * Math.Max(getDaysLeft(), 0) / FULL_DAYS) + "%";
	}

	public bool isAlive() => getDaysLeft() > 0;

	public double getHungryNoticeSeconds() => TimeSpan.FromDays(getDaysLeft() - FULL_DAYS / 2).TotalSeconds;

	public double getNearDeathHungryNoticeSeconds() => TimeSpan.FromDays(getDaysLeft() - NEAR_DEATH_DAYS).TotalSeconds;

	public void EatFood()
	{
		SavedTime.Set(emptyTimeSaveKey, DateTime.UtcNow.AddDays(Math.Min(Math.Max(getDaysLeft(), 0) + FOOD_DAYS, FULL_DAYS)));
		updateFoodText();
	}

	public void MinusCurrentFood(GameObject food)
	{
		currentFood--;
	}

	// The feed tap: a pellet drops near the top of the tank at the pointer's x.
	public void DropFood()
	{
		if (currentFood >= MAX_CURRENT_FOOD)
		{
			return;
		}
		currentFood++;
		GameObject food = new GameObject("food");
		food.transform.position = new Vector3(GameObject.Find("mouse_pos").transform.position.x, DROP_Y, 0);
		food.AddComponent<Food>();
	}

	private double getDaysLeft() => (SavedTime.Get(emptyTimeSaveKey, DateTime.UtcNow.AddDays(NEW_PLAYER_DAYS)) - DateTime.UtcNow).TotalDays;
}
