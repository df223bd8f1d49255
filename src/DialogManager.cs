/*
 * Runs one shared modal dialog. Show fills the title and body, shows either the lone submit button
 * or the yes and no pair, keeps the callback and opens the panel. OnButtonClick hides the panel
 * and passes the answer to that callback. SetLabel sets all three button texts and is called
 * before a Show. Only one callback is kept, so a second Show before an answer replaces the first
 * one's.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DialogManager : MonoBehaviour
{
	public static DialogManager Instance;

	public GameObject panel;
	public Text titleText;
	public Text bodyText;
	// The labels of the buttons: submitLabel on the submit dialog, yesLabel and noLabel on the select dialog.
	public Text submitLabel;
	public Text yesLabel;
	public Text noLabel;

	private Action<bool> callback;

	void Awake()
	{
		Instance = this;
		// The scene starts with no dialog; panel must be assigned before Awake, as BuildScene
		// does.
		panel.SetActive(false);
	}

	public void SetLabel(string submit, string yes, string no)
	{
		submitLabel.text = submit;
		yesLabel.text = yes;
		noLabel.text = no;
	}

	public void ShowSubmitDialog(string title, string body, Action<bool> callback) => Show(title, body, callback, true);

	/// <summary>
	/// The overloads without a body show an empty one.
	/// </summary>
	public void ShowSubmitDialog(string title, Action<bool> callback) => Show(title, "", callback, true);

	public void ShowSelectDialog(string title, string body, Action<bool> callback) => Show(title, body, callback, false);

	public void ShowSelectDialog(string title, Action<bool> callback) => Show(title, "", callback, false);

	public void OnButtonClick(bool result)
	{
		panel.SetActive(false);
		// Taken off first, since the callback may open the next dialog.
		Action<bool> done = callback;
		callback = null;
		done(result);
	}

	private void Show(string title, string body, Action<bool> callback, bool submit)
	{
		titleText.text = title;
		bodyText.text = body;
		submitLabel.gameObject.SetActive(submit);
		yesLabel.gameObject.SetActive(!submit);
		noLabel.gameObject.SetActive(!submit);
		this.callback = callback;
		panel.SetActive(true);
	}
}
