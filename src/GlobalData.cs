/*
 * Saved singleton holding a string-to-string shopPrice map, persisted through SavableSingleton.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalData : SavableSingleton<GlobalData> {
	/// <summary>
	/// 各ショップ項目
	/// </summary>
	public Dictionary<string, string> shopPrice = new Dictionary<string, string>();
}
