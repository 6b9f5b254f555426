/*
 * Fades the sprite in, holds it, fades it out and then loads the "title" scene, stepping through
 * one stage per frame.
 */
using UnityEngine;

public class Logo : MonoBehaviour {
	public	GameObject	obj;
	private	float	a;
	private	int		dcase;
	private	int		dtime	=	100;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Alpha moves 0.05 per frame, so each fade takes about 20 frames and the hold takes 100
		// frames. Case 3 moves past itself, so the load is requested only once.
		switch(dcase){
		case 0:
			a += 0.05f;
			if(a >= 1.0f){ dcase ++; }
			break;
		case 1:
			dtime --;
			if(dtime <= 0){ dcase ++; }
			break;
		case 2:
			a -= 0.05f;
			if(a <= 0.0f){ dcase ++; }
			break;
		case 3:
			FadeManager.Instance.LoadLevel( "title",0.0f,1.0f );
			dcase ++;
			break;
		}


		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		Color color = sprite.color;
		color.a = a;
		sprite.color = color;
	}
}
