/// <summary>
/// A bouncing ball that plays a sound on every collision. It reacts to hitting any of the three
/// "Gatito" objects, and respawns when it leaves a play area. The play area is chosen by
/// GatoEnCasa.EnJardin. A ball not named "Pelotas" spawns one clone per cat hit, and each clone is
/// named "Pelotas". A clone explodes and removes itself on its own cat hit, so clones never
/// multiply further.
/// </summary>
[System.Serializable]
public class pelotaencasa : UnityEngine.MonoBehaviour
{

	public UnityEngine.AudioClip SonidoBote;

	private int Pelotas;

	public UnityEngine.GameObject Explo;

	public virtual void OnCollisionEnter(UnityEngine.Collision hit)
	{
		// Stopping first cuts off any bounce still playing, so rapid collisions do not stack
		// sounds.
		this.GetComponent<UnityEngine.AudioSource>().Stop();
		this.GetComponent<UnityEngine.AudioSource>().PlayOneShot(this.SonidoBote);
		if (hit.transform.name == "Gatito" || hit.transform.name == "Gatito2" || hit.transform.name == "Gatito3")
		{
			if (this.transform.name == "Pelotas")
			{
				UnityEngine.GameObject gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.Explo, this.transform.position, this.transform.rotation);
				// The explosion is spawned at half scale and removed after half a second. The ball
				// itself goes after 0.1 seconds.
				gameObject.transform.localScale = new UnityEngine.Vector3(0.5f, 0.5f, 0.5f);
				UnityEngine.Object.Destroy(gameObject, 0.5f);
				UnityEngine.Object.Destroy(this.gameObject, 0.1f);
			}
			else
			{
				this.MultiplicaMuchas();
			}
		}
	}

	public virtual void Start()
	{
		this.Pelotas = 0;
	}

	public virtual void FixedUpdate()
	{
		if (GatoEnCasa.EnJardin)
		{
			// The garden area is bounded only on x below -10, while the house area is bounded on
			// both sides, from -0.53 to 3.44.
			if (this.transform.position.y < -2f || this.transform.position.x < -10f || this.transform.position.z < -2.8f || this.transform.position.z > 1.37f)
			{
				this.GetComponent<UnityEngine.AudioSource>().PlayOneShot(this.SonidoBote);
				// The ball is dropped back at height 1.305 at a random point, and its velocity is
				// zeroed so it does not carry its escape speed.
				this.transform.position = new UnityEngine.Vector3(UnityEngine.Random.Range(-5.5f, -8.8f), 1.305f, UnityEngine.Random.Range(-0.4f, 0.72f));
				this.GetComponent<UnityEngine.Rigidbody>().velocity = new UnityEngine.Vector3(0, 0, 0);
			}
		}
		else if (this.transform.position.y < -2f || this.transform.position.x > 3.44f || this.transform.position.x < -0.53f || this.transform.position.z < -2.8f || this.transform.position.z > 1.37f)
		{
			this.GetComponent<UnityEngine.AudioSource>().PlayOneShot(this.SonidoBote);
			this.transform.position = new UnityEngine.Vector3(UnityEngine.Random.Range(0.52f, 2.1f), 1.305f, UnityEngine.Random.Range(-0.4f, 0.72f));
			this.GetComponent<UnityEngine.Rigidbody>().velocity = new UnityEngine.Vector3(0, 0, 0);
		}
	}

	public virtual void MultiplicaMuchas()
	{
		this.Pelotas++;
		// The counter rises on every cat hit, so calls 1 to 10 each spawn one clone and call 11
		// onward spawns nothing.
		if (this.Pelotas > 10)
		{
			return;
		}
		if (GatoEnCasa.EnJardin)
		{
			for (int i = 0; i < 1; i++)
			{
				UnityEngine.Transform transform = (UnityEngine.Transform)UnityEngine.Object.Instantiate(this.transform, new UnityEngine.Vector3(UnityEngine.Random.Range(-5.5f, -8.8f), 1.305f, UnityEngine.Random.Range(-0.4f, 0.72f)), this.transform.rotation);
				// The name "Pelotas" sends the clone's own cat collisions to the explosion branch.
				transform.name = "Pelotas";
			}
		}
		else
		{
			for (int j = 0; j < 1; j++)
			{
				UnityEngine.Transform transform = (UnityEngine.Transform)UnityEngine.Object.Instantiate(this.transform, new UnityEngine.Vector3(UnityEngine.Random.Range(0.52f, 2.1f), 1.305f, UnityEngine.Random.Range(-0.4f, 0.72f)), this.transform.rotation);
				transform.name = "Pelotas";
			}
		}
	}

	public virtual void Main()
	{
	}
}
