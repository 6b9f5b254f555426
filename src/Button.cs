using UnityEngine;

public class Button : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only writes a log line when invoked.
	/// </summary>
	public void onClick(){
		Debug.Log("Button Push !!");
	}
}
