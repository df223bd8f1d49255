/*
 * Holds the game's fixed texts and store values; each text takes its Japanese or English form from
 * the system language, which is read once when the class is first used.
 */
using UnityEngine;

public static class Define
{
	/// <summary>
	/// Static initializers run top to bottom, so this must stay above every text that reads it;
	/// placed below them, it would still read false when they run, and they would all stay English.
	/// </summary>
	private static bool isLangJa = Application.systemLanguage == SystemLanguage.Japanese;

	public static readonly string NORMAL_DIALOG_SELECT_TEXT_1 = "OK";
	public static readonly string NORMAL_DIALOG_SELECT_TEXT_2 = isLangJa ? "はい" : "Yes";
	public static readonly string NORMAL_DIALOG_SELECT_TEXT_3 = isLangJa ? "いいえ" : "No";

	public static readonly string REVIEW_DIALOG_TITLE = isLangJa ? "レビューのお願い" : "Enjoying the game?";
	public static readonly string REVIEW_DIALOG_BODY = isLangJa ? "よろしければ、ストアでレビューを書いていただけませんか？" : "Would you write a review in the store?";
	public static readonly string REVIEW_DIALOG_SELECT_TEXT_1 = "OK";
	public static readonly string REVIEW_DIALOG_SELECT_TEXT_2 = isLangJa ? "レビューする" : "Review";
	public static readonly string REVIEW_DIALOG_SELECT_TEXT_3 = isLangJa ? "あとで" : "Later";

	/// <summary>
	/// This is also index 0 of PLAYER_NAMES, the name for Player.TYPE.NONE, so it must stay above
	/// that array for the same ordering reason.
	/// </summary>
	public static readonly string DEFAULT_PLAYER_NAME = isLangJa ? "金魚" : "Goldfish";
	// The name of each Player.TYPE, by its id.
	public static readonly string[] PLAYER_NAMES = isLangJa ? new[] { DEFAULT_PLAYER_NAME, "和金", "琉金", "出目金" } : new[] { DEFAULT_PLAYER_NAME, "Wakin", "Ryukin", "Demekin" };

	/// <summary>
	/// PetTests reads the saved review flag under "reviewFlag" plus this value.
	/// </summary>
	public const string BUNDLE_VERSION = "1.0";
	public const string AN_STORE_URL = "market://details?id=com.example.goldfish";

	public static readonly string SHARE_TEXT = isLangJa ? "[p1]を育てています！" : "I'm raising my [p1]!";
	public const string SHARE_URL_TEXT = AN_STORE_URL;
}
