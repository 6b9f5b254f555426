using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The fields are public so LitJson serializes them into the saved JSON.
/// </summary>
public class PlayerData : SavableSingleton<PlayerData> {
    /// <summary>
    /// プレイヤーネームです。
    /// </summary>
	public string pname;
    /// <summary>
	/// 今まで出したハイスコアです。
	/// </summary>
    public int highScore;
    /// <summary>
	/// 今までのハイスコア時のWAVE
	/// </summary>
	public int highScoreWave;
    /// <summary>
    /// 今持っているポイント
    /// </summary>
    public int point;
    /// <summary>
    /// 今まで視聴した広告の回数
    /// </summary>
    public int adsCount;
    /// <summary>
    /// 前回、広告を視聴した日
    /// </summary>
    public string adsDate;
    /// <summary>
    /// チュートリアルの再生状況
    /// </summary>
	public int tutoNo;
    /// <summary>
    /// 各ショップ項目
    /// </summary>
    public Dictionary<string, int> shopLv = new Dictionary<string, int>();
}
