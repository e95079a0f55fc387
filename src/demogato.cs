/*
 * Runs a fixed, timed sequence of Animator boolean changes on one object, keyed to whole seconds
 * since the level loaded. Each frame Update checks which second the clock is in and sets that
 * step's flags. It moves the object along negative z only while the base layer is in the state
 * whose hash is in Anda.
 */
using UnityEngine;

public class demogato : MonoBehaviour {
    [System.NonSerialized]
    public static int Anda = Animator.StringToHash("BaseLayer.A_walk");

    public Animator animator;
    public AudioClip llora;


    /// <summary>
    /// Awake runs before Start, so animator is assigned before Start sets "Sentado".
    /// </summary>
    public void Awake(){
        animator = (Animator)GetComponent("Animator");
        Anda = Animator.StringToHash("BaseLayer.A_walk");
    }


    public void Start(){
        animator.SetBool("Sentado", true);

    }

    public void Update(){
        // Floor makes this true for every frame from 5.0 to just under 6.0 seconds, so the flags
        // are set again on each of those frames.
        if (Mathf.Floor( Time.timeSinceLevelLoad) == 5) {
            animator.SetBool("Sentado", false);
            animator.SetBool("Anda", true);
        }


        if (Time.timeSinceLevelLoad > 5 && Time.timeSinceLevelLoad < 13)
            if (animator.GetCurrentAnimatorStateInfo (0).nameHash == Anda) {
                Vector3 pos = transform.position;
                pos.z -= Time.deltaTime * 0.6f;
                transform.position = pos;
            }

        if (Mathf.Floor(Time.timeSinceLevelLoad) == 13) {
            animator.SetBool("Sentado", true);
            animator.SetBool("Anda", false);
            animator.SetBool("LLora", true);

        }

        if (Mathf.Floor(Time.timeSinceLevelLoad) == 15) {
            // "LLora" is set during second 13 and cleared on the first frame of second 15, so the
            // clip plays once per pass.
            if (animator.GetBool("LLora") == true)
                GetComponent<AudioSource>().PlayOneShot(llora);

            animator.SetBool("LLora", false);

        }

        if (Mathf.Floor(Time.timeSinceLevelLoad) == 17) {
            animator.SetBool("Sentado", false);
            animator.SetBool("Anda", false);
            animator.SetBool("LLora", false);
            animator.SetBool("Suplica", true);

        }

        if (Mathf.Floor(Time.timeSinceLevelLoad) == 19)
            animator.SetBool("Suplica", false);

    }

}
