// The host's part: the scene, the frame loop, and the player's taps as typed commands.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Printed for an empty line or for any first word that matches no case below.
	/// </summary>
	const string Commands = "commands: select N, ok, yes, no, water, picture, feed, pointer X Y, wait S, pause, resume";

	/// <summary>
	/// Builds and starts the scene, then runs each console line as a command until input ends.
	/// </summary>
	public static void Main()
	{
		Start();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Command(line);
		}
	}

	public static void Start()
	{
		// Host.Load keeps BuildScene as its builder, so Application.LoadLevel rebuilds this same
		// scene later; the 0.1 s of frames lets components run Start and their first Updates.
		Host.Load(BuildScene);
		Frames(0.1f);
	}

	/// <summary>
	/// Fields are wired here before any Awake runs, because Host.Load holds Awake back until the
	/// build returns; DialogManager.Awake, for one, hides panel and needs it set already.
	/// </summary>
	public static void BuildScene()
	{
		AppManager app = Add<AppManager>("AppManager");
		app.player = new GameObject("player");
		app.player.AddComponent<SpriteRenderer>();
		// The order matches Player.TYPE ids 1 to 3, since SetPlayerGraphic takes sprites[id - 1].
		app.player.AddComponent<Player>().sprites = new[] { new Sprite { name = "wakin" }, new Sprite { name = "ryukin" }, new Sprite { name = "demekin" } };
		app.uiCanvas = new GameObject("uiCanvas");
		app.buttons = new GameObject("buttons");
		Add<GrowManager>("GrowManager").dayText = Add<Text>("dayText");
		Add<WaterManager>("WaterManager").water = Add<SpriteRenderer>("water");
		Add<FoodManager>("FoodManager").foodText = Add<Text>("foodText");
		Add<NendAdManager>("NendAdManager");
		DialogManager dialog = Add<DialogManager>("DialogManager");
		dialog.panel = new GameObject("dialog");
		dialog.titleText = Add<Text>("dialogTitle");
		dialog.bodyText = Add<Text>("dialogBody");
		dialog.submitLabel = Add<Text>("okButton");
		dialog.yesLabel = Add<Text>("yesButton");
		dialog.noLabel = Add<Text>("noButton");
		AudioManager audio = Add<AudioManager>("AudioManager");
		audio.gameObject.AddComponent<AudioSource>();
		audio.clips = new[] { new AudioClip { name = "main" } };
		Add<ScreenShot>("ScreenShot");
		Add<PlayerSelectPanel>("PlayerSelectPanel");
		// The pointer command moves this object, and DropFood reads its x.
		new GameObject("mouse_pos");
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		AppManager app = UnityEngine.Object.FindObjectOfType<AppManager>();
		// A blank line gives no words and falls to the default help text.
		switch (words.Length > 0 ? words[0] : "")
		{
			case "select": UnityEngine.Object.FindObjectOfType<PlayerSelectPanel>()?.OnButtonClick(int.Parse(words[1])); break;
			// Tap ignores the answer unless the panel and that button are shown; ok and yes answer
			// true, and no answers false.
			case "ok": Tap(DialogManager.Instance.submitLabel, true); break;
			case "yes": Tap(DialogManager.Instance.yesLabel, true); break;
			case "no": Tap(DialogManager.Instance.noLabel, false); break;
			// Press sets the state only while the canvas and its button row are shown, and the
			// frames after the command act on it.
			case "water": Press(app, AppManager.STATE.WATER_CHANGE); break;
			case "picture": Press(app, AppManager.STATE.PICTURE); break;
			case "feed": UnityEngine.Object.FindObjectOfType<FoodManager>().DropFood(); break;
			case "pointer": GameObject.Find("mouse_pos").transform.position = new Vector3(Number(words[1]), Number(words[2]), 0); break;
			case "wait": Frames(Number(words[1])); break;
			case "pause": Host.Pause(true); break;
			case "resume": Host.Pause(false); break;
			default: Console.WriteLine(Commands); break;
		}
		// Every command is followed by 6 frames, so what it set off has run before the next
		// command.
		Frames(0.1f);
	}

	static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

	/// <summary>
	/// The invariant culture makes "0.5" read the same under any locale.
	/// </summary>
	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	static void Tap(Text button, bool result)
	{
		if (DialogManager.Instance.panel.activeSelf && button.gameObject.activeSelf)
		{
			DialogManager.Instance.OnButtonClick(result);
		}
	}

	static void Press(AppManager app, AppManager.STATE state)
	{
		if (app.uiCanvas.activeSelf && app.buttons.activeSelf)
		{
			app.state = state;
		}
	}

	/// <summary>
	/// Rounds seconds times 60 to whole frames of 1/60 s: 0.1 gives 6 frames, and wait 90 gives
	/// 5400.
	/// </summary>
	static void Frames(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds * 60); i++)
		{
			Host.Frame(1f / 60);
		}
	}
}
