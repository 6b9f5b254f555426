// The start: runs the game on the engine stand-in from scene "logo", as Unity starts the first
// scene, and plays it from commands read one a line from standard input (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static void Main() {
		Host.saveFile = "save.json";
		Host.Reset();
		StandInScenes.Install();
		Host.LoadScene("logo");
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			switch (words[0]) {
			case "wait":
				Host.Wait(number(words[1]));
				break;
			case "tap":
			case "press":
				Vector3 at = words.Length > 2 ? new Vector3(number(words[1]), number(words[2]), 0) : where(words[1]);
				Input.Press(at.x, at.y);
				Host.Step();
				if (words[0] == "tap") {
					Input.Release();
					Host.Step();
				}
				break;
			case "release":
				Input.Release();
				Host.Step();
				break;
			case "click":
				Host.Click(words[1]);
				break;
			case "key":
				KeyCode key = Enum.Parse<KeyCode>(words[1], true);
				Input.SetKey(key, true);
				Host.Step();
				Input.SetKey(key, false);
				break;
			case "yes":
			case "no":
				DialogManager.Instance.Answer(words[0] == "yes");
				Host.Step();
				break;
			case "show":
				show();
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
			}
		}
	}

	static float number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The screen pixel where the named object shows.
	/// </summary>
	static Vector3 where(string name) {
		return Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
	}

	static void show() {
		Console.WriteLine("scene " + Host.scene);
		Console.WriteLine("camera " + Camera.main.transform.position);
		foreach (GameObject obj in UnityEngine.Object.FindObjectsOfType<GameObject>()) {
			string what = "";
			Text text = obj.GetComponent<Text>();
			SpriteRenderer sprite = obj.GetComponent<SpriteRenderer>();
			if (text != null) {
				what = "text \"" + text.text + "\"";
			} else if (sprite != null) {
				what = "sprite " + (sprite.sprite == null ? "-" : sprite.sprite.name) + " alpha " + sprite.color.a.ToString("0.##", CultureInfo.InvariantCulture);
			}
			Console.WriteLine("  " + obj.name + " [" + obj.tag + "] " + obj.transform.position + " " + what);
		}
		AudioSource music = UnityEngine.Object.FindObjectsOfType<AudioSource>().FirstOrDefault(a => a.loop && a.isPlaying);
		Console.WriteLine("music " + (music == null ? "none" : music.clip.name));
		AdfurikunUtility banner = (AdfurikunUtility)UnityEngine.Object.FindObjectOfType(typeof(AdfurikunUtility));
		Console.WriteLine("banner " + (banner != null && banner.showing ? "shown " + banner.banner : "hidden"));
		DialogManager dialog = (DialogManager)UnityEngine.Object.FindObjectOfType(typeof(DialogManager));
		Console.WriteLine("dialog " + (dialog == null ? "none" : dialog.ToString()));
	}
}
