/*
 * Gives each subclass T one lazily created instance persisted as JSON in PlayerPrefs. Reading
 * Instance while nothing is cached registers LitJson converters, then loads from the key named by
 * T's full type name, or builds a new T when the stored string is empty. Save serialises the
 * current object under that key and flushes PlayerPrefs. Reset deletes the key and clears the
 * cache, so the next Instance read starts from a fresh T and registers the converters again.
 */
using UnityEngine;
using System;
using LitJson;

/// <summary>
/// データのシリアライズ、デシリアライズを可能とするシングルトンクラス。
/// 参考資料
/// <a href="http://msdn.microsoft.com/ja-jp/library/dd997303(v=vs.110).aspx">Action デリゲート</a>
/// </summary>
/// <typeparam name="T">インスタンス化したいクラスを指定</typeparam>
public abstract class SavableSingleton<T> where T : SavableSingleton<T>, new()
{
    /// <summary>
    /// インスタンスです。
    /// </summary>
    private static T instance;

    
    /// <summary>
    /// インスタンスを返します。
    /// 初アクセス時に、保存済みのデータを取得してインスタンスを生成し、
    /// それ以外は同じインスタンスを返します。
    /// よって、このクラスを継承して作るクラスはシングルトンクラスとなります。
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                // LitJsonの型変換を行う匿名関数をLitJsonに登録します。
                LitJson.JsonMapper.RegisterExporter<float>((obj, writer) => { writer.Write(Convert.ToDouble(obj)); });
                LitJson.JsonMapper.RegisterExporter<decimal>((obj, writer) => { writer.Write(Convert.ToString(obj)); });
                // These importers pair with the exporters: JSON doubles fill float fields, ints
                // fill long fields, and strings fill decimal fields, so decimals round-trip as
                // text.
                LitJson.JsonMapper.RegisterImporter<double, float>((input) => { return Convert.ToSingle(input); });
                LitJson.JsonMapper.RegisterImporter<Int32, Int64>((input) => { return Convert.ToInt64(input); });
                LitJson.JsonMapper.RegisterImporter<String, decimal>((input) => { return Convert.ToDecimal(input); });

                // 保存先である、PlayerPrefsから文字列をとってきます。
                string savedData = PlayerPrefs.GetString(GetSaveKey());
                
                // 文字列が０バイトだったら、インスタンスを新規生成し、返します。
                if (savedData.Length > 0)
                {
                    // JsonMapper.ToObjectで文字列からインスタンス生成できます。
                    instance = JsonMapper.ToObject<T>(savedData);
                }
                else
                {
                    instance = new T();
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// このメソッドで、T型を呼び出し、JsonをPlayerPrefsに保存します。
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetString(GetSaveKey(), JsonMapper.ToJson(this));
        PlayerPrefs.Save();
        Debug.Log("Save");
    }

    /// <summary>
    /// 保存しているセーブデータ消去のメソッド。
    /// </summary>
    public void Reset()
    {
        PlayerPrefs.DeleteKey(GetSaveKey());
        // Only the saved key and the cached reference are cleared; an object a caller still holds
        // keeps its values and can be saved again.
        instance = null;
    }
    private static string GetSaveKey()
    {
        // Each subclass gets its own key, so PlayerData and GlobalData are stored separately.
        return typeof(T).FullName;
    }
}
