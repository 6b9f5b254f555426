/*
 * Enemy with hit points that moves at Master's entry speed while its y is at or above setY, then
 * stops and is kept inside the camera view. Hits from objects on the Tama or Laser layer subtract
 * damage and start a short squash-and-stretch of the scale. When hp first reaches zero or less, it
 * spawns a break effect, adds its point value to Master's score and destroys itself.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class Enemy : MonoBehaviour {
	private bool setFlag = false;
	public float hp;
	public float maxhp;
	public float setY;
	public float point;
	private float dScale;
	private int poyonTimer = 0;
	private Master master;

	void Start(){
		GameObject cntObj = GameObject.FindGameObjectWithTag ("Master");
		master = cntObj.GetComponent<Master> ();
	}
	void FixedUpdate(){
		if(!setFlag){
			startMove();
			setFlag = true;
		}
		if (poyonTimer > 0) {
			// dScale is captured once, on the first squash, as the resting scale; every later
			// cycle returns to it.
			if(dScale == 0){
				dScale = transform.localScale.x;
			}
			poyonTimer++;
			float x = transform.localScale.x;
			float y = transform.localScale.y;
			float z = transform.localScale.z;
			// The timer is incremented before this check, so squash runs on steps 2–5, stretch on
			// 6–10, squash again on 11–15, easing halfway back on 16–20, and the scale snaps back
			// on step 21.
			if (poyonTimer <= 5) {
				x *= 0.95f;
				y /= 0.95f;
			} else if (poyonTimer <= 10) {
				x /= 0.95f;
				y *= 0.95f;
			} else if (poyonTimer <= 15) {
				x *= 0.95f;
				y /= 0.95f;
			} else if (poyonTimer <= 20) {
				x += (dScale - x) * 0.5f;
				y += (dScale - y) * 0.5f;
			} else {
				x = dScale;
				y = dScale;
				poyonTimer = 0;
			}
			transform.localScale = new Vector3(x, y, z);
		}
		if(setY <= transform.position.y){
			startMove();
		}else{
			GetComponent<Rigidbody2D>().velocity = new Vector3(0,0,0);
			Clamp();
		}
	}
	void OnCollisionEnter2D(Collision2D c){
		// A broken enemy stays until the frame ends; a later hit in that step does not break it again.
		bool alive = hp > 0;
		string layer = LayerMask.LayerToName(c.gameObject.layer);
		if(poyonTimer == 0){
			poyonTimer = 1;
		}
		if(layer == "Tama"){			
			Tama t = c.gameObject.GetComponent<Tama>();
			hp -= t.atk;
		}else if(layer == "Laser"){
			GameObject cntObj = GameObject.FindGameObjectWithTag ("Master");
			master = cntObj.GetComponent<Master> ();
			hp -= master.getLaserAtk();
			Destroy(c.gameObject);
			master.SEPlay("Poyon");
		}

		if(hp <= 0){
			if(alive){
				GameObject Effect = (GameObject)Resources.Load("Prefabs/BreakEffect");			    
				GameObject temp;
		    	temp = Instantiate (Effect, gameObject.transform.position, Effect.transform.rotation)as GameObject;
				float s = gameObject.transform.localScale.x * 1f;
				temp.transform.localScale = new Vector3(s,s,1);			
				// Points are floored, so a point value of 12.7 adds 12.
				master.addScore(Mathf.FloorToInt(point));
				Destroy(gameObject);
			}

			if(layer == "Tama"){
				Tama t = c.gameObject.GetComponent<Tama>();
				// Runs for every Tama hit at zero or less hp, even after the break; a Tama whose
				// atk exceeds maxhp has its velocity set back to its stored oldSpeed.
				if(t.atk > maxhp){
					t.setOldSpeed();
				}
			}
		}
	}
	public void startMove(){
		GetComponent<Rigidbody2D>().velocity = new Vector3(0,master.getEnemyInSpeed(),0);
		// Compares the exact object name, so an object named anything other than Boss keeps its
		// mass.
		if(name == "Boss"){
			GetComponent<Rigidbody2D>().mass = 1000;
		}
	}
	public void Clamp(){
		Vector2 bl = Camera.main.ViewportToWorldPoint (new Vector2(0,0));
		Vector2 tr = Camera.main.ViewportToWorldPoint (new Vector2(1,1));
		Vector2 pos = transform.position;
		pos.x = Mathf.Clamp(pos.x, bl.x, tr.x);
		pos.y = Mathf.Clamp(pos.y, bl.y, tr.y);
		transform.position = pos;
	}
}
