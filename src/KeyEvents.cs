using UnityEngine;

public class KeyEvents : MonoBehaviour {
	private	bool	popFlag	= false;

	// Use this for initialization
	void Start () {
		//シーン間でオブジェクトを保持させる
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {

		//スマートフォンの場合のみ該当
		if (Application.platform == RuntimePlatform.Android && Input.GetKey (KeyCode.Escape)) {
			// GetKey repeats each held frame; the flag keeps to one dialog.
			if(popFlag == false){
				popFlag = true;

				DialogManager.Instance.ShowSelectDialog("終了しますか？",(result)=>{
					if(result == true){
						//終了
						Application.Quit();
					}
					// Cleared on either answer so back can reopen it.
					popFlag = false;
				});
					
			}
			return;
		}

	}
	
}
