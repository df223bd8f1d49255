using UnityEngine;

public class Player : MonoBehaviour
{
	public enum TYPE { NONE = 0, WAKIN = 1, RYUKIN = 2, DEMEKIN = 3 }

	// A sprite for each type but NONE, in the order of their ids.
	public Sprite[] sprites;

	private string playerTypeSaveKey = "playerType";

	void Start()
	{
		// A returning player's pet shows at once and is not chosen again.
		if (GetPlayerType() != TYPE.NONE)
		{
			SetPlayerGraphic();
			Destroy(FindObjectOfType<PlayerSelectPanel>().gameObject);
		}
	}

	public TYPE GetPlayerType() => (TYPE)PlayerPrefs.GetInt(playerTypeSaveKey);

	public void SetPlayerType(int typeId) => PlayerPrefs.SetInt(playerTypeSaveKey, typeId);

	public string GetPlayerName() => Define.PLAYER_NAMES[(int)GetPlayerType()];

	public void SetPlayerGraphic() => GetComponent<SpriteRenderer>().sprite = sprites[(int)GetPlayerType() - 1];
}
