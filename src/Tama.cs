/*
 * While shoot is set, each physics step reads scale values from the Master object, squash-animates
 * or eases this object's localScale toward the target scale, and forces its speed to a value
 * derived from that scale, calling Shoot again when it moves too slowly. Collisions start the
 * squash, record velocity in oldSpeed for setOldSpeed, and on the wall named Bottom notify Master
 * and destroy the object. Shoot enables the collider and pushes with a random force; Stop only
 * clears shoot.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody2D))]
public class Tama : MonoBehaviour {
	public float speed;
	private int fitTimerMax = 10;
	private float dScale;
	private int poyonTimer = 0;
	public string tamaType = "Main";
	private int fitTimer = 0;
	public bool shoot = false;
	public float atk = 1.0f;
	private Vector3 oldSpeed;
	private float tamaScale;
	private float scaleMax;
	private float adjSp;
	void Start(){
	}
	void FixedUpdate(){
		if(!shoot)return;
		GameObject cntObj = GameObject.FindGameObjectWithTag ("Master");
		Master master = cntObj.GetComponent<Master> ();
		float tScale = master.getTamaScale();
		if(tamaType == "Sub"){
			tScale = master.getTamaSubScale();
		}

		// The Laser type skips all scale changes but still has its speed enforced below.
		if(tamaType == "Laser"){
		}else if (poyonTimer > 0) {
			dScale = tScale;
			poyonTimer++;
			float x = transform.localScale.x;
			float y = transform.localScale.y;
			float z = transform.localScale.z;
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
		}else{			
			// Outside a squash, the scale moves halfway to tScale once every fitTimerMax (10)
			// steps, e.g. 1.0 toward 2.0 gives 1.5, then 1.75.
			fitTimer --;
			if(fitTimer <= 0){
				fitTimer = fitTimerMax;
				float x = transform.localScale.x;
				float y = transform.localScale.y;
				float z = transform.localScale.z;
				x += (tScale - x) * 0.5f;
				y += (tScale - y) * 0.5f;
				transform.localScale = new Vector3(x, y, z);
			}
		}
		scaleMax = master.getTamaScaleMax();
		tamaScale = tScale;
		adjSp = (tamaScale - 1.0f) / scaleMax;

		Rigidbody2D body = GetComponent<Rigidbody2D>();
			
		// Speed is 5 plus 10 × (scale − 1) / scaleMax, e.g. scale 1.5 with max 2 gives 7.5, times
		// 0.9 for every type except Main.
		float thisSpeed = 5.0f + adjSp * 10.0f;
		if(tamaType != "Main")thisSpeed *= 0.9f;
		body.velocity = body.velocity.normalized * thisSpeed;
		// Normalizing keeps direction, so a zero velocity stays zero and is caught here; both
		// checks can call Shoot in the same step, adding two pushes.
		if(Mathf.Abs(body.velocity.x) + Mathf.Abs(body.velocity.y) <= 2f){
			Shoot();
		}
		if(Mathf.Abs(body.velocity.y) <= 1.0f) {	
			Shoot();
		}
	}
	void Clamp(){
	}
	void OnTriggerEnter2D(Collider2D c){
	}
	void OnCollisionEnter2D(Collision2D c){
		if(!shoot)return;
		if(poyonTimer == 0){
			poyonTimer = 1;
		}
		string layer = LayerMask.LayerToName(c.gameObject.layer);
		if(layer == "Wall"){
			string objName = c.gameObject.name;
			if(objName == "Bottom"){
        GameObject cntObj = GameObject.FindGameObjectWithTag ("Master");
		    Master master = cntObj.GetComponent<Master> ();
				master.ballDestroy(gameObject.name);
				Destroy(this.gameObject);
			}
		}
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		// Stored on every collision while shooting; Enemy can restore it through setOldSpeed.
		oldSpeed = body.velocity;
	}
	public void Shoot(){
    GetComponent<CircleCollider2D> ().enabled = true;
	  shoot = true;

		// rx lies between -0.5 and 0.5 and ry between 0.5 and 1 (0.1 and 0.6 for Sub), both scaled
		// by speed as forces.
		float rx = (Random.value - Random.value) * 0.5f;
		float ry = 0.5f + Random.value * 0.5f;
		if(tamaType == "Sub"){
			ry = 0.1f + Random.value * 0.5f;
		}
		GetComponent<Rigidbody2D>().AddForce (Vector2.right * rx * speed);
		GetComponent<Rigidbody2D>().AddForce (Vector2.up * ry * speed);
	}
	public void Stop(){
		shoot = false;
	}
	public void setOldSpeed(){
			Rigidbody2D body = GetComponent<Rigidbody2D>();
			body.velocity = oldSpeed;
	}
}
