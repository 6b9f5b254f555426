/*
 * Fits a 900×1440 design area into the screen by setting the camera's orthographic size (7.2) and
 * its viewport rect, reapplied each frame.
 */
using UnityEngine;

public class SetScreen : MonoBehaviour {
    private Camera cam;
    private float width = 900;
    private float height = 1440;
    private float pixelPerUnit = 100;
    void Awake(){
        adjSize();
    }
    void Start () {
    }
    void Update () {
        adjSize();
    }
    private void adjSize(){
        float windowAspect = (float)Screen.height / (float)Screen.width;
        float scaleHeight = height / width;
        cam = GetComponent <Camera>();
        cam.orthographicSize = height / 2 / pixelPerUnit;
        // Example: a 1080×1920 screen takes the else branch: scale 900/1080, view height 1440/1600
        // = 0.9, centred with 0.05 bars.
        if (scaleHeight > windowAspect){
            float scale = height / Screen.height;
            float viewWidth = width / (Screen.width * scale);
            cam.rect = new Rect((1.0f - viewWidth) / 2, 0, viewWidth, 1);
        }else{
            float scale = width / Screen.width;
            float viewHeight = height / (Screen.height * scale);
            cam.rect = new Rect(0, (1.0f - viewHeight) / 2, 1, viewHeight);
        }
    }
}
