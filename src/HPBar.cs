using UnityEngine;

public class HPBar : MonoBehaviour {
	/// <summary>
	/// A GameObject field on an otherwise empty component.
	/// </summary>
	public GameObject target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
