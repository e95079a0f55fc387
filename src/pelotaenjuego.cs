/// <summary>
/// Plays a bounce sound scaled by the ball's speed on each collision. When the ball hits the object
/// named "Cubo", it also gets an impulse pushing it back against its current direction.
/// </summary>
[System.Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.AudioSource))]
public class pelotaenjuego : UnityEngine.MonoBehaviour
{

	public UnityEngine.AudioClip bote;

	public virtual void OnCollisionEnter(UnityEngine.Collision hit)
	{
		UnityEngine.Vector3 velocity = this.transform.GetComponent<UnityEngine.Rigidbody>().velocity;
		// Volume is half the speed, so a speed of 1 plays at 0.5.
		this.GetComponent<UnityEngine.AudioSource>().volume = velocity.magnitude / 2;
		this.GetComponent<UnityEngine.AudioSource>().PlayOneShot(this.bote);
		if (hit.gameObject.name == "Cubo")
		{
			velocity = this.transform.GetComponent<UnityEngine.Rigidbody>().velocity;
			// The impulse always has magnitude 2 whatever the speed, because the velocity is
			// normalized first.
			velocity = -velocity.normalized * 2;
			this.transform.GetComponent<UnityEngine.Rigidbody>().AddForce(velocity, UnityEngine.ForceMode.Impulse);
		}
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
