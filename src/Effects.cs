/*
 * Destroys its own game object once OnAnimationFinishDestroy is called.
 */
using UnityEngine;

public class Effects : MonoBehaviour {
    private void OnAnimationFinishDestroy() {
      Destroy(gameObject);
    }
    void Start () {
    }
    void Update () {
    }
}
