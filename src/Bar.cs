/*
 * Offers Clamp, which keeps this object's position inside the main camera's visible world area.
 */
using UnityEngine;

public class Bar : MonoBehaviour {
    public GameObject bar;
    void Start () {
    }
    void FixedUpdate () {
    }
    public void Clamp(){
        // Viewport corners (0,0) and (1,1) give the bottom-left and top-right world bounds used
        // for clamping.
        Vector2 bl = Camera.main.ViewportToWorldPoint (new Vector2(0,0));
        Vector2 tr = Camera.main.ViewportToWorldPoint (new Vector2(1,1));
        Vector2 pos = transform.position;
        pos.x = Mathf.Clamp(pos.x, bl.x, tr.x);
        pos.y = Mathf.Clamp(pos.y, bl.y, tr.y);
        transform.position = pos;
    }
}
