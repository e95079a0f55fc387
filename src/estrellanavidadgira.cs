/*
 * Spins the object about y at a random whole rate from -20 to 59 degrees per second.
 */
using UnityEngine;

public class estrellanavidadgira : MonoBehaviour {
    float grados;

    public void Start () {
        grados = Random.Range(-20,60);
    }

    public void Update () {
        transform.Rotate(0, Time.deltaTime * grados, 0);
    }
}
