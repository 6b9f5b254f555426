using UnityEngine;

/// <summary>
/// Holds no logic; laser behavior lives in Enemy and Master.
/// </summary>
public class Laser : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
