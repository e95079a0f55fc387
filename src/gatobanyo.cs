/*
 * Seats the character and scales it from the stored "factor": x grows by half the factor, y and z
 * by all of it. For example, a factor of 0.4 gives a scale of (1.2, 1.4, 1.4). With no stored key,
 * GetFloat returns 0 and the scale stays 1.
 */
using UnityEngine;

public class gatobanyo : MonoBehaviour {
    public Animator animator;

    public void Start () {
        animator = (Animator)GetComponent("Animator");
        animator.SetBool("Sentado", true);
        float curfactor = PlayerPrefs.GetFloat("factor");

        Vector3 escala = transform.localScale;
        escala.x = 1+ curfactor*0.5f;
        transform.localScale = escala;

        escala = transform.localScale;
        escala.y = 1 +curfactor;
        transform.localScale = escala;

        escala = transform.localScale;
        escala.z = 1 +curfactor;
        transform.localScale = escala;

    }


    public void Update () {
    }
}
