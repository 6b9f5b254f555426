// Stand-in for the native dialog plugin: holds the open dialog until it is answered (the example's
// yes and no, or a test's call), then calls back with the answer.
using System;
using UnityEngine;

public class DialogManager : MonoBehaviour
{
	private static DialogManager instance;
	/// <summary>
	/// The open dialog's text, or null when none is open.
	/// </summary>
	public string text;
	private bool select;
	private string yes = "Yes";
	private string no = "No";
	private string ok = "OK";
	private Action<bool> callback;

	public static DialogManager Instance {
		get {
			if (instance == null) {
				GameObject obj = new GameObject("DialogManager");
				DontDestroyOnLoad(obj);
				instance = obj.AddComponent<DialogManager>();
			}
			return instance;
		}
	}

	public void SetLabel(string yes, string no, string ok) {
		this.yes = yes;
		this.no = no;
		this.ok = ok;
	}

	public void ShowSelectDialog(string text, Action<bool> callback) {
		open(text, true, callback);
	}

	public void ShowSubmitDialog(string text, Action<bool> callback) {
		open(text, false, callback);
	}

	/// <summary>
	/// Answers the open dialog: yes (or OK), or no.
	/// </summary>
	public void Answer(bool result) {
		if (text == null) return;
		Action<bool> answered = callback;
		text = null;
		callback = null;
		answered(result);
	}

	private void open(string text, bool select, Action<bool> callback) {
		this.text = text;
		this.select = select;
		this.callback = callback;
	}

	public override string ToString() {
		return text == null ? "none" : text + (select ? " [" + yes + "/" + no + "]" : " [" + ok + "]");
	}
}
