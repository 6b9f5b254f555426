using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the engine stand-in for the tests: a fresh world at a scene, taps, and what the screen shows.
/// </summary>
static class World
{
	/// <summary>
	/// A fresh world with no saved data, at the scene named, the managers of the first scene kept.
	/// Nothing has run in that scene yet, so saved data set now is what its scripts start from.
	/// </summary>
	public static void Start(string scene) {
		Host.saveFile = null;
		Host.Reset();
		StandInScenes.Install();
		PlayerData.Instance.Reset();
		GlobalData.Instance.Reset();
		GoogleIAB.answerPaidForTest(false);
		Host.LoadScene("logo");
		Host.Step();
		if (scene != "logo") Host.LoadScene(scene);
	}

	/// <summary>Starts the game scene with the four shop levels saved.</summary>
	public static Master Game(int shop1 = 1, int shop2 = 1, int shop3 = 1, int shop4 = 1) {
		Start("game");
		PlayerData.Instance.shopLv["shop1lv"] = shop1;
		PlayerData.Instance.shopLv["shop2lv"] = shop2;
		PlayerData.Instance.shopLv["shop3lv"] = shop3;
		PlayerData.Instance.shopLv["shop4lv"] = shop4;
		PlayerData.Instance.point = 150;
		return Master;
	}

	public static Master Master => GameObject.FindGameObjectWithTag("Master").GetComponent<Master>();

	public static void Tap(float x, float y) {
		Input.Press(x, y);
		Host.Step();
		Input.Release();
		Host.Step();
	}

	/// <summary>Taps where the named object shows.</summary>
	public static void Tap(string name) {
		Vector3 at = Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
		Tap(at.x, at.y);
	}

	/// <summary>Waits out the start delay and fires the ball.</summary>
	public static GameObject Fire() {
		Host.Wait(1.1f);
		Tap(450, 700);
		return GameObject.Find("Tama1");
	}

	/// <summary>Fires, lets the round run out and the result's count settle.</summary>
	public static void PlayRound() {
		Fire();
		Host.Wait(34);
	}

	public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

	/// <summary>The number that the digit objects of a tag show at one scale, read left to right.</summary>
	public static string Digits(string tag, float scale) => string.Concat(Tagged(tag)
		.Where(o => Mathf.Abs(o.transform.localScale.x - scale) < 0.01f)
		.OrderBy(o => o.transform.position.x).Select(o => o.GetComponent<SpriteRenderer>().sprite.name.Last()));

	public static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

	public static void Kill(string tag) {
		foreach (GameObject obj in Tagged(tag)) UnityEngine.Object.Destroy(obj);
		Host.Step();
		Host.Step();
	}

	public static T Field<T>(object obj, string name) =>
		(T)obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obj);

	/// <summary>What Debug.Log printed while the action ran.</summary>
	public static string Log(Action action) {
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); } finally { Console.SetOut(console); }
		return log.ToString();
	}
}
