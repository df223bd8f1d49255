using System;
using System.IO;
using UnityEngine;

public class ScreenShot : MonoBehaviour
{
	public static ScreenShot Instance;

	private string fileName = "screenshot.png";
	private Action<string> callback;

	void Awake()
	{
		Instance = this;
	}

	public void Take(Action<string> callback)
	{
		File.Delete(ImagePath());
		this.callback = callback;
		Application.CaptureScreenshot(fileName);
	}

	void Update()
	{
		// The capture is written at the end of a frame, so the file is waited for.
		if (callback != null && File.Exists(ImagePath()))
		{
			Action<string> done = callback;
			callback = null;
			done(ImagePath());
		}
	}

	private string ImagePath() => Path.Combine(Application.persistentDataPath, fileName);
}
