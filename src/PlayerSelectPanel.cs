/*
 * Positive button ids open a yes/no confirmation; only a yes sets the Player's type and graphic,
 * opens AppManager's new dialog and destroys this panel, while a no leaves the panel for another
 * pick.
 */
using UnityEngine;

public class PlayerSelectPanel : MonoBehaviour
{
	/// <summary>
	/// Picks the Japanese or English prompt text.
	/// </summary>
	private bool isLangJa = Application.systemLanguage == SystemLanguage.Japanese;

	public void OnButtonClick( int typeId )
	{
		if( typeId > 0 )
		{
			DialogManager.Instance.SetLabel( Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3 );
			DialogManager.Instance.ShowSelectDialog( isLangJa ? "その" + Define.DEFAULT_PLAYER_NAME + "でよろしいですか？" : "Are you sure you want to keep this " + Define.DEFAULT_PLAYER_NAME + "?", ( bool result ) =>
	        {
	            if( result )
	            {
	            	((Player)FindObjectOfType(typeof(Player))).SetPlayerType( typeId );
					((Player)FindObjectOfType(typeof(Player))).SetPlayerGraphic();
					((AppManager)FindObjectOfType(typeof(AppManager))).ShowNewDialog();
					Destroy( gameObject );
	            }
	        } );
		}
	}
}
