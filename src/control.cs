/*
 * Drives the Animator's "Corre" bool from the keyboard: holding A sets it true and holding B sets
 * it false. Each press logs the base-layer state's tag hash.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class control : MonoBehaviour {
	static int idleState = Animator.StringToHash("Base Layer.A_idle");
	private AnimatorStateInfo currentBaseState;
	private Animator anim;
	private CollisionFlags collisionFlags;

	void Start() {
		anim = GetComponent<Animator>();
	}

	void Update() {

		currentBaseState = anim.GetCurrentAnimatorStateInfo(0);  // set our currentState variable to the current state of the Base Layer (0) of animation

		if (currentBaseState.tagHash == idleState) 
		{   
		}
		
		if (Input.GetKey(KeyCode.A)) 
		{
			Debug.Log(currentBaseState.tagHash);
			anim.SetBool("Corre",true);
		}

		// This check runs after the A check, so when both keys are held B wins and Corre ends
		// false.
		if (Input.GetKey(KeyCode.B)) 
		{
			Debug.Log(currentBaseState.tagHash);
			anim.SetBool("Corre",false);
		}
	
		 
	}
	

	private bool IsGrounded()
	{
		return (collisionFlags & CollisionFlags.CollidedBelow) != 0;
	}
}
