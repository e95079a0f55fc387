/// <summary>
/// A spinning pickup. The first trigger entry plays a sound and adds 2 to gatoplataforma.Items. The
/// pickup then rises and drifts back until it passes y 5, and objeto is then destroyed one second
/// later.
/// </summary>
[System.Serializable]
public class pastel : UnityEngine.MonoBehaviour
{

	public UnityEngine.AudioClip Sonido;

	private bool pillada;

	public UnityEngine.GameObject objeto;

	public virtual void OnTriggerEnter(UnityEngine.Collider hit)
	{
		// The pillada flag ignores repeated trigger entries while the pickup is flying away.
		if (this.pillada)
			return;
		this.GetComponent<UnityEngine.AudioSource>().PlayOneShot(this.Sonido);
		this.pillada = true;
		gatoplataforma.Items += 2;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// The pickup turns 50 degrees a second about z, whether or not it has been collected.
		this.transform.Rotate(0, 0, UnityEngine.Time.deltaTime * 50);
		if (this.pillada)
		{
			UnityEngine.Vector3 vector = this.transform.position;
			vector.y = this.transform.position.y + 3 * UnityEngine.Time.deltaTime;
			this.transform.position = vector;
			UnityEngine.Vector3 vector2 = this.transform.position;
			vector2.z = this.transform.position.z - 2.2f * UnityEngine.Time.deltaTime;
			this.transform.position = vector2;
			// Rising at 3 units a second from y 2, the pickup crosses y 5 after about one second.
			if (this.transform.position.y > 5f)
			{
				this.pillada = false;
				UnityEngine.Object.Destroy(this.objeto, 1f);
			}
		}
	}

	public virtual void Main()
	{
	}
}
