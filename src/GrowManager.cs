using System;
using UnityEngine;
using UnityEngine.UI;

public class GrowManager : MonoBehaviour
{
	public Text dayText;

	private bool isLangJa = Application.systemLanguage == SystemLanguage.Japanese;
	private string startTimeSaveKey = "growStartTime";
	private string poolLvSaveKey = "poolLv";
	private string dispDaySaveKey = "dispDay";
	// The size is 1 on day 1 and grows this much a day; on screen it is divided by the tank's level plus one.
	private float GROW_PER_DAY = 0.1f;
	// A pet shown bigger than this looks too big for its tank.
	private float MAX_SCALE = 2f;

	public int getDay() => (int)(DateTime.UtcNow - SavedTime.Get(startTimeSaveKey, DateTime.UtcNow)).TotalDays + 1;

	public void updatePlayerSizeOnly()
	{
		float scale = getScale();
		FindObjectOfType<Player>().transform.localScale = new Vector3(scale, scale, 1);
	}

	public void updatePlayerSizeAndDispDialog()
	{
		updatePlayerSizeOnly();
		int day = getDay();
		// The first day has no growth to tell of.
		if (day <= Math.Max(PlayerPrefs.GetInt(dispDaySaveKey), 1))
		{
			return;
		}
		PlayerPrefs.SetInt(dispDaySaveKey, day);

		string playerName = FindObjectOfType<Player>().GetPlayerName();
		DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
		DialogManager.Instance.ShowSubmitDialog(
			getDayText(day),
			isLangJa ? playerName + "が少し大きくなりました。" : "Your " + playerName + " has grown a little.",
			delegate(bool result)
			{
				if (getScale() > MAX_SCALE)
				{
					FindObjectOfType<AppManager>().state = AppManager.STATE.POOL_LV_UP;
				}
			}
		);
	}

	public void updateDayText()
	{
		dayText.text = getDayText(getDay());
	}

	public void incrementPoolLv()
	{
		PlayerPrefs.SetInt(poolLvSaveKey, PlayerPrefs.GetInt(poolLvSaveKey) + 1);
		updatePlayerSizeOnly();
		FindObjectOfType<AppManager>().state = AppManager.STATE.NORMAL;
	}

	private float getScale() => (1 + GROW_PER_DAY * (getDay() - 1)) / (1 + PlayerPrefs.GetInt(poolLvSaveKey));

	private string getDayText(int day) => isLangJa ? day + "日目" : "Day " + day;
}
