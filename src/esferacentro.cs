/*
 * Makes the object dip when "Pelota01" or "Gatito" touches it, then rise back to where it started.
 * Collision callbacks set the height directly and track whether "Gatito" is resting on it. Update
 * lifts the object at 1.5 units per second until it passes the position saved in Start, then snaps
 * it to that position.
 */
using UnityEngine;
[RequireComponent (typeof(AudioSource))]
public class esferacentro : MonoBehaviour {

    Vector3 posini;
    bool encima;

    public AudioClip golpe;


    public void OnCollisionEnter (Collision hit){
        if (hit.gameObject.name == "Pelota01") {
            // PonAltura sets an absolute world y, not an offset, so the dip goes to -0.06 whatever
            // the starting height.
            PonAltura(-0.06f);
        }

        else{
            if (hit.gameObject.name == "Gatito"){
                PonAltura(-0.06f);
                encima = true;
            }
            // The hit sound plays on first contact with anything other than "Pelota01".
            if (golpe.isReadyToPlay)
                GetComponent<AudioSource>().PlayOneShot(golpe);
        }
    }
    public void OnCollisionStay (Collision hit){
        if (hit.gameObject.name == "Pelota01") {
            PonAltura(-0.17f);
        }
        else if (hit.gameObject.name == "Gatito"){
            PonAltura(-0.17f);
            encima = true;
        }
    }


    public void OnCollisionExit (Collision hit){
        // Only "Gatito" clears encima, so with "Pelota01" Update keeps raising the object while
        // each stay call pushes it back down.
        if (hit.gameObject.name == "Gatito" )
            encima = false;

    }

    public void Start(){
        posini = transform.position;

    }

    public void Update(){
        if (!encima) {
            if (transform.position.y < posini.y)
                PonAltura(transform.position.y + Time.deltaTime * 1.5f);
            else
                transform.position = posini;
        }
    }

    void PonAltura (float y){
        Vector3 pos = transform.position;
        pos.y = y;
        transform.position = pos;
    }
}
