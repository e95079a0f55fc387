/*
 * Flaps wings by swinging their local Z scale every frame, leaving X and Y untouched.
 */
using UnityEngine;

[System.Serializable]
 public class FlyWings : MonoBehaviour {
 
    public Transform wings;
    public float freq = 12;
    float upSize = 1;
    float downSize = -0.5f;
 
	// Update is called once per frame
	void Update () {
 
 
        float diff = upSize - downSize;
        // PingPong sweeps 0 to 1 and back, so Z scale moves between -0.5 and 1.
        float pingpong = (Mathf.PingPong(Time.time * freq, 1 ) * diff) + downSize;
        wings.localScale = new Vector3(wings.localScale.x, wings.localScale.y, pingpong); 
    }
 }
