/*
 * A collectible that spins all the time. The first trigger entry plays a sound and adds one to
 * gatoplataforma.Items. It then floats up and toward negative z until y passes 5, and objeto is
 * destroyed one second later.
 */
using UnityEngine;

public class galleta : MonoBehaviour {
    public AudioClip Sonido;
    bool pillada ;


    public GameObject objeto; 
    public void OnTriggerEnter(Collider hit){
        // pillada stops repeat triggers from counting again while the collectible flies away.
        if (pillada) return;
      GetComponent<AudioSource>().PlayOneShot (Sonido);
        pillada = true;
        gatoplataforma.Items += 1;



    }

    public void Start () {

    }

    public void Update () {

        transform.Rotate (0, 0, Time.deltaTime * 50);

        if (pillada) {
            Vector3 pos = transform.position;
            pos.y += 3 * Time.deltaTime;
            transform.position = pos;
            pos = transform.position;
            pos.z -= 2.2f * Time.deltaTime;
            transform.position = pos;
            if (transform.position.y > 5) {
                pillada = false;
                Destroy (objeto, 1.0f);
            }

        }

    }

}
