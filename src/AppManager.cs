/*
 * Runs the app's top-level flow as a per-frame state machine over STATE. Awake caches the manager
 * components, Start picks NEW or START from a saved first-boot flag, and Update acts on the
 * current state once per frame. Most action states switch at once to WAITING or
 * CANT_UPDATE_WAITING, which Update ignores, so each step runs only once; dialog and screenshot
 * callbacks then move the state back to NORMAL or on to RESET. The state setter is public, and
 * WATER_CHANGE, WATER_CHANGE_END, PICTURE and POOL_LV_UP are never set in this class. Pausing
 * schedules local notifications from food and water timings, and resuming clears them and sends
 * NORMAL through RESUME so survival is checked again.
 */
using System;
using UnityEngine;

public class AppManager : MonoBehaviour 
{
    /// <summary>
    /// player and uiCanvas are hidden when the pet dies; buttons are hidden only while a screenshot
    /// is taken.
    /// </summary>
    public GameObject player;
    public GameObject uiCanvas;
    public GameObject buttons;

    /// <summary>
    /// These references are found once in Awake; Unity's FindObjectOfType gives null if the scene
    /// lacks the component.
    /// </summary>
    private GrowManager growManager;
    private WaterManager waterManager;

    private FoodManager foodManager;

    private Player playerClass;

    private NendAdManager nendAdManager;

    public enum STATE
    {
        NONE,
        NEW,
        NEW_WAITING,
        START,
        RESUME,
        NORMAL,
        WAITING,
        CANT_UPDATE_WAITING,
        WATER_CHANGE,
        WATER_CHANGE_END,
        PICTURE,
        POOL_LV_UP,
        DIE,
        RESET,
    };

    public STATE state {
        get;
        set;
    }

    /// <summary>
    /// Overwritten in Awake from the system language, and it selects Japanese or English text for
    /// every dialog and notification.
    /// </summary>
    public bool isLangJa = true;

    /// <summary>
    /// Seconds spent in NORMAL. Update zeroes it on every frame in any other state, so only
    /// unbroken NORMAL time counts toward an ad.
    /// </summary>
    private float updateIntervalCount;
    private float AD_SHOW_INTERVAL_SEC = 45;
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so the flag reads as unset on a first
    /// launch.
    /// </summary>
    private string firstBootFlagSaveKey = "firstBootFlag";

    // Use this for initialization
	void Awake ()
    {
        // With vSync off, Unity uses targetFrameRate, so the frame rate is capped at 60.
        QualitySettings.vSyncCount = 0;
        
		Application.targetFrameRate = 60;

        isLangJa = Application.systemLanguage == SystemLanguage.Japanese;

        // Awake runs before Start, so these caches are filled before the first Update.
        growManager = FindObjectOfType<GrowManager>();
        waterManager = FindObjectOfType<WaterManager>();
        foodManager = FindObjectOfType<FoodManager>();
        playerClass = FindObjectOfType<Player>();
        nendAdManager = FindObjectOfType<NendAdManager>();
	}

    // Use this for initialization
    void Start()
    {
        // The flag is written at once, so every later launch takes the START path.
        if (PlayerPrefs.GetInt(firstBootFlagSaveKey) != 1)
        {
            PlayerPrefs.SetInt(firstBootFlagSaveKey, 1);
            state = STATE.NEW;            
        }
        else
        {
            state = STATE.START;
        }

        AudioManager.Instance.PlayBgm("main");
    }
	

	// Update is called once per frame
	void Update ()
    {
        if (state != STATE.NORMAL)
        {
            updateIntervalCount = 0;
        }

        switch (state)
        {
            // A new game goes straight to NORMAL and only refreshes the size, day, water and food
            // display.
            case STATE.NEW:
                state = STATE.NORMAL;
                growManager.updatePlayerSizeOnly();
                growManager.updateDayText();
                waterManager.updateWaterColor();
                foodManager.updateFoodText();
                break;

            case STATE.START:
            case STATE.RESUME:
                Notification.ResetAllLocalNotifications();

                // While the player type is NONE, the state stays START or RESUME, so this check
                // runs again on each frame.
                if (playerClass.GetPlayerType() != Player.TYPE.NONE)
                {
                    if (waterManager.isAlive() && foodManager.isAlive())
                    {
                        // Only a cold launch shows the growth dialog; a resume just resizes the
                        // player.
                        if(state == STATE.START)
                        {
                            growManager.updatePlayerSizeAndDispDialog();
                        }
                        else
                        {
                            growManager.updatePlayerSizeOnly();
                        }
                        
                        state = STATE.NORMAL;
                        growManager.updateDayText();
                        waterManager.updateWaterColor();
                        foodManager.updateFoodText();
                    }
                    else
                    {
                        // The display is still refreshed so it shows the dead state; the next
                        // frame runs the DIE case.
                        waterManager.updateWaterColor();
                        foodManager.updateFoodText();
                        state = STATE.DIE;
                    }
                }
                break;


            case STATE.NORMAL:
                // At 60 fps, deltaTime is about 0.0167 s, so after roughly 2700 frames the count
                // passes 45 and an interstitial is shown.
                updateIntervalCount += Time.deltaTime;
                if (updateIntervalCount > AD_SHOW_INTERVAL_SEC)
                {
                    FindObjectOfType<NendAdManager>().ShowInterstitial();
                    updateIntervalCount = 0;
                }
                break;

            case STATE.WATER_CHANGE:
                // State is set to WAITING before the change starts, and Update idles in WAITING
                // until some other code sets a state such as WATER_CHANGE_END.
                state = STATE.WAITING;
                waterManager.changeWater();
                break;

            case STATE.WATER_CHANGE_END:
                _showWaterChangeEndDialog();
                state = STATE.NORMAL;
                break;

            case STATE.PICTURE:
                state = STATE.WAITING;
                _takePicture();
                break;

            case STATE.POOL_LV_UP:
                state = STATE.WAITING;
                _showPoolLvUpDialog();
                break;

            case STATE.DIE:
                uiCanvas.SetActive(false);
                player.SetActive(false);
                waterManager.updateWaterColor();
                foodManager.updateFoodText();
                // CANT_UPDATE_WAITING has no case, and OnApplicationPause moves only NORMAL to
                // RESUME, so the die dialog's callback is the only way out.
                state = STATE.CANT_UPDATE_WAITING;
                _showDieDialog();
                break;

            case STATE.RESET:
                // DeleteAll also clears the first-boot and review flags, so the reloaded scene
                // starts as NEW.
                PlayerPrefs.DeleteAll();
                Application.LoadLevel(Application.loadedLevel);
                break;
        }
    }


    /// <summary>
    /// Shows the welcome dialog and opens the feeding hint from its callback once the first one
    /// closes. The water is reset and the state becomes NORMAL right away, without waiting for
    /// either dialog.
    /// </summary>
    public void ShowNewDialog()
    {
        DialogManager.Instance.SetLabel(
            Define.NORMAL_DIALOG_SELECT_TEXT_1,
            Define.NORMAL_DIALOG_SELECT_TEXT_2,
            Define.NORMAL_DIALOG_SELECT_TEXT_3
            );
        DialogManager.Instance.ShowSubmitDialog(
            isLangJa ? "あなたの" + Define.DEFAULT_PLAYER_NAME + "を育てましょう" : "Grow your " + Define.DEFAULT_PLAYER_NAME + "!",
            isLangJa ? "育て方はとっても簡単です。\n四日に一度は餌をやり、一週間に一度は水を交換しましょう。\n" + Define.DEFAULT_PLAYER_NAME + "は毎日少しずつ大きくなります。" : "Care of " + Define.DEFAULT_PLAYER_NAME + " is very easy.\nFeed your " + Define.DEFAULT_PLAYER_NAME + " once every four days and change the water once a week.",
            delegate(bool result)
            {
                DialogManager.Instance.SetLabel(
                    Define.NORMAL_DIALOG_SELECT_TEXT_1,
                    Define.NORMAL_DIALOG_SELECT_TEXT_2,
                    Define.NORMAL_DIALOG_SELECT_TEXT_3
                    );
                DialogManager.Instance.ShowSubmitDialog(
                    isLangJa ? "さっそく餌をあげてみましょう" : "First, Let's feed your " + Define.DEFAULT_PLAYER_NAME + ".",
                    isLangJa ? Define.DEFAULT_PLAYER_NAME + "は少しおなかが減っているようです。\n満腹になるまで餌をあげましょう。" : Define.DEFAULT_PLAYER_NAME + " looks a little hungry.\nFeed it until full.",
                    delegate(bool nextresult){ }
                );
            }
        );

        waterManager.SetWaterClean();
        state = STATE.NORMAL;
    }



    private void _showWaterChangeEndDialog()
    {
        DialogManager.Instance.SetLabel(
            Define.NORMAL_DIALOG_SELECT_TEXT_1, 
            Define.NORMAL_DIALOG_SELECT_TEXT_2, 
            Define.NORMAL_DIALOG_SELECT_TEXT_3
            );
        DialogManager.Instance.ShowSubmitDialog(
            isLangJa ? "水が綺麗になりました！" : "Completed!",
            isLangJa ? "一週間に一度は水を交換してあげましょう" : "Change the water once a week.",
            delegate(bool result)
            {
                //もし口コミ案内が表示されなかったら広告を表示する
                if (!_showReviewDialog())
                {
                    nendAdManager.ShowInterstitial();
                }
            }
        );
    }

    /// <summary>
    /// Returns true only when the review prompt is shown. That needs three things: no saved flag
    /// for this version, a day count of at least 7, and a coin flip.
    /// </summary>
    private bool _showReviewDialog()
    {
        // The key includes the bundle version, so each version can ask again.
        string reviewFlagName = "reviewFlag" + Define.BUNDLE_VERSION;
        //口コミ案内済みなら、処理終了
        if (PlayerPrefs.GetInt(reviewFlagName) != 0)
        {
            return false;
        }

        if (growManager.getDay() < 7)
        {
            return false;
        }

        // Random.Range(int, int) excludes its upper bound, so this yields 0 or 1, giving a
        // one-in-two chance.
        if (UnityEngine.Random.Range(0, 2) != 0)
        {
            return false;
        }
        
        DialogManager.Instance.SetLabel(
            Define.REVIEW_DIALOG_SELECT_TEXT_1,
            Define.REVIEW_DIALOG_SELECT_TEXT_2,
            Define.REVIEW_DIALOG_SELECT_TEXT_3
            );
        DialogManager.Instance.ShowSelectDialog(
            Define.REVIEW_DIALOG_TITLE,
            Define.REVIEW_DIALOG_BODY,
            delegate(bool result)
            {
                // The flag is saved only when the user accepts, so after a decline later water
                // changes can prompt again.
                if (result == true)
                {
                    PlayerPrefs.SetInt(reviewFlagName, 1);
                    Application.OpenURL(Define.AN_STORE_URL);
                }
            }
        );
        // Returns as soon as the dialog is shown, before the user answers.
        return true;
    }

    private void _showDieDialog()
    {
    	string playerName = playerClass.GetPlayerName();
        DialogManager.Instance.SetLabel(
            Define.NORMAL_DIALOG_SELECT_TEXT_1,
            Define.NORMAL_DIALOG_SELECT_TEXT_2,
            Define.NORMAL_DIALOG_SELECT_TEXT_3
            );
        DialogManager.Instance.ShowSubmitDialog(
            isLangJa ? playerName + "は死んでしまいました……。\n新しい" + Define.DEFAULT_PLAYER_NAME + "を育てましょう。" : "Your " + playerName + " has died.\nLet's grow the new one.",
            delegate(bool result)
            {
                // Update handles RESET on the next frame.
                state = STATE.RESET;
            }
        );
    }

    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("OnApplicationPause:" + pauseStatus);

        if (pauseStatus)
        {
            _registerLocalNotifications();
        }
        else
        {
            // Resuming clears the notifications. From NORMAL the next frame checks whether the pet is
            // still alive; a dialog or other flow in progress keeps its state.
            Notification.ResetAllLocalNotifications();
            // Only NORMAL is moved to RESUME, so a dialog or screenshot in progress keeps its
            // state.
            if (state == STATE.NORMAL)
            {
                state = STATE.RESUME;
            }
        }
    }

    private void _takePicture()
    {
        // The buttons are hidden so they do not show in the screenshot, and they come back in the
        // callback.
        buttons.SetActive(false);

        ScreenShot.Instance.Take(
            delegate(string imagePath)
            {
                buttons.SetActive(true);
                string playerName = GameObject.FindObjectOfType<Player>().GetPlayerName();

                string shareText = Define.SHARE_TEXT + "\n" + Define.SHARE_URL_TEXT;
                // The [p1] placeholder in the share text is replaced with the pet's name.
                shareText = shareText.Replace("[p1]", playerName);

                SocialConnector.Share(
                    shareText,
                    string.Empty,
                    imagePath
                );

                // The state returns to NORMAL only when the screenshot callback runs.
                state = STATE.NORMAL;
            });
    }

    private void _showPoolLvUpDialog()
    {
        
        DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
        DialogManager.Instance.ShowSelectDialog(
            isLangJa ? "水槽を大きくしますか？" : "Do you want to increase the water tank?",
            isLangJa ? "（水槽を大きくすると、" + Define.DEFAULT_PLAYER_NAME + "が今までより小さく見えます）" : "(*" + Define.DEFAULT_PLAYER_NAME + " will look smaller than now.)",
            delegate(bool result)
            {
                // Only a "no" answer returns the state to NORMAL here; after "yes", the state
                // stays WAITING in this class.
                if (result == true)
                {
                    growManager.incrementPoolLv();
                }
                else
                {
                    state = STATE.NORMAL;
                }
            }
        );
    }

    /// <summary>
    /// Clears earlier notifications first, so repeated pauses do not pile them up. Up to four are
    /// scheduled, and ids are numbered from 0 only for those actually scheduled. For example, if
    /// the hunger delay is 0 or less, the near-death hunger notice takes id 0.
    /// </summary>
    private void _registerLocalNotifications()
    {
        string playerName = playerClass.GetPlayerName();

        Notification.ResetAllLocalNotifications();

        int index = 0;

        double seconds = foodManager.getHungryNoticeSeconds();
        // Only a positive delay is scheduled.
        if (seconds > 0)
        {
            string message = isLangJa ? playerName + "が餌を欲しがっています。" : playerName + " requests to feed.";
            Notification.RegisterLocalNotification(index++, seconds, message);
        }
        seconds = foodManager.getNearDeathHungryNoticeSeconds();
        if (seconds > 0)
        {
            string message = isLangJa ? "急いで餌をあげてください！　" + playerName + "が死んでしまいそうです！" : "Feed now! " + playerName + " is dying!";
            Notification.RegisterLocalNotification(index++, seconds, message);
        }

        seconds = waterManager.getHalfWaterQualitySeconds();
        if (seconds > 0)
        {
            string message = isLangJa ? "水が汚れてきました。" + playerName + "が水を交換してほしそうにしています。" : "Water quality has become worse. " + playerName + " requests to change the water.";
            Notification.RegisterLocalNotification(index++, seconds, message);
        }
        seconds = waterManager.getNearDeathWaterQualitySeconds();
        if (seconds > 0)
        {
            string message = isLangJa ? "急いで水を交換してあげてください！　" + playerName + "が死んでしまいそうです！" : "Change the water now! " + playerName + " is dying!";
            Notification.RegisterLocalNotification(index++, seconds, message);
        }
    }
}
