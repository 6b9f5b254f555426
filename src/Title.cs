/*
 * Runs the title screen. Start plays the home music, loads the digit sprites, reads the high score
 * and drops the title in with a spring tween. When that tween ends, CompleteHandler shows the
 * start text, allows clicks and draws the high score if it is positive. From then on, a mouse
 * press fades to the "game" scene. On Android, Start also reads the app's versionName through JNI
 * and writes it to the version text.
 */
using UnityEngine;
using Prime31;
using UnityEngine.UI;

public class Title : MonoBehaviour {

	const string NUM_PATH = "number";
	int score;
	/// <summary>
	/// drawScore indexes this array by digit value, so the loaded sheet needs at least ten sprites
	/// in digit order.
	/// </summary>
	Sprite[] numberSprites;
	/// <summary>
	/// Stays false until the title tween completes, so presses during the drop-in are ignored.
	/// </summary>
	bool startFlag=false;

	void Start () {
		AudioManager.Instance.PlayBGM("bgm_home");

		numberSprites = Resources.LoadAll<Sprite>(NUM_PATH);
		
		score = PlayerData.Instance.highScore;
		Debug.Log ("score"+score);
		
		GameObject titleName = GameObject.Find("title");
		// MoveFrom animates from y = 10 to the title's placed position, then calls CompleteHandler
		// on this object.
		iTween.MoveFrom(titleName,
		                iTween.Hash(
			"time",
			1f,
			"y",
			10f,
			"easeType",
			"spring",
			"oncomplete",
			"CompleteHandler",
			"oncompletetarget",
			gameObject));
		
		

		// The lookup uses AndroidJavaClass, which needs the Android Java runtime, so it runs only
		// on that platform.
		if (Application.platform == RuntimePlatform.Android) {
			GetAppVersionName_Android ();
		}
		
		
	}
	
	void Update(){
		crickController();
	}
	
	void CompleteHandler(){
		startFlag = true;
		
		GameObject startText = GameObject.Find("start");
		SpriteRenderer startTexr = startText.GetComponent<SpriteRenderer>();
		Color color = startTexr.color;
		color.a = 1f;
		startTexr.color = color;
		
		// A high score of 0 draws neither the logo nor any digits.
		if (score>0) {
			GameObject logo = (GameObject)Resources.Load ("Prefabs/highscore_title");
			Vector3 logoPos = logo.transform.position;
			logoPos.z=-2;
			Instantiate(logo,logoPos,logo.transform.rotation);
			string strScore = score.ToString();
			int scoreLength = strScore.Length;
			// The x offset is -(n - 1) * 0.25 for n digits, so a 3-digit score passes -0.5.
			drawScore(-(scoreLength-1)*0.25f, -1.6f,-2f,1);
		}
		
	}
	
	void crickController(){
		if (Input.GetMouseButtonDown (0) && startFlag) {
			FadeManager.Instance.LoadLevel ("game",0.2f,0.2f);
		}
	}
	
	/// <summary>
	/// First destroys every object tagged Score so a redraw doesn't stack digits. It then places
	/// one Number prefab per digit, 0.5 * sc apart.
	/// </summary>
	void drawScore(float dx,float dy,float dz,float sc){		
		int wkScore=0;
		wkScore=score;
		string wkScoreStr = wkScore.ToString ();
		int len = wkScoreStr.Length;
		string[] wkScoreStrAry=new string[len];
		for (int i =0; i<len; i++) {
			wkScoreStrAry[i]=wkScoreStr.Substring(i,1);
		}
		
		// 一旦スコア表示番号を全て削除
		GameObject[] wkScoreObjs = GameObject.FindGameObjectsWithTag("Score");
		foreach (GameObject obj in wkScoreObjs)
		{
			Destroy(obj);
		}

		// 得点表示
		for(int scoreDig=wkScoreStrAry.GetLength(0)-1;scoreDig>=0;scoreDig--){
			string path = "Prefabs/Number";
			GameObject numberObj = (GameObject)Resources.Load(path);
			Vector3 pos = new Vector3(dx,dy,dz);
			// This simplifies to dx + d * 0.5 * sc. With 3 digits, sc 1 and dx -0.5, the digits
			// land at -0.5, 0 and 0.5, centred on 0.
			pos.x = pos.x - ((wkScoreStrAry.GetLength(0)-1) -scoreDig)*0.5f*sc + (wkScoreStrAry.GetLength(0)-1)*0.5f*sc;
			GameObject obj = Instantiate(numberObj,pos,numberObj.transform.rotation) as GameObject;
			obj.tag = "Score";
			float scale = sc;
			obj.transform.localScale = new Vector2(scale,scale);
			SpriteRenderer numberRenderer = obj.GetComponent<SpriteRenderer>();
			// Each one-character substring is parsed to an int, which is used as the sprite index.
			numberRenderer.sprite = numberSprites[int.Parse(wkScoreStrAry[scoreDig])];
		}

		
	}
	
	
	public void setAppVer(string versionName){
		GameObject verText = GameObject.Find ("verText");
		string wkVer = "v"+versionName;
		verText.GetComponent<Text> ().text = wkVer;
	}
	
	private string GetAppVersionName_Android(){
		// パッケージ情報を取得
		AndroidJavaObject packageInfo = GetPackageInfo();
		// Reads the versionName field of the PackageInfo and shows it prefixed with "v".
		string versionName = packageInfo.Get<string>("versionName");
		setAppVer (versionName);
		return versionName;
	}
	
	
	/// <summary>
	/// Walks from UnityPlayer.currentActivity to the application context and its PackageManager,
	/// then asks for this package's info with the GET_ACTIVITIES flag.
	/// </summary>
	private AndroidJavaObject GetPackageInfo(){
		// com.unity3d.player.UnityPlayerというクラスの取得
		AndroidJavaClass jaUnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		// Activityの取得
		AndroidJavaObject joActivity = jaUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		// Applicationの取得
		AndroidJavaObject joApplication = joActivity.Call<AndroidJavaObject>("getApplicationContext");
		// PackageManagerの取得
		AndroidJavaObject joPackageManager = joApplication.Call<AndroidJavaObject>("getPackageManager");
		// パッケージ情報の取得
		AndroidJavaObject joPackageInfo = joPackageManager.Call<AndroidJavaObject>("getPackageInfo"
		                                                                           , joApplication.Call<string>("getPackageName")
		                                                                           , joPackageManager.GetStatic<int>("GET_ACTIVITIES"));
		return joPackageInfo;
	}
	
}
