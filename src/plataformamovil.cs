/// <summary>
/// Rocks an object back and forth by changing the x component of its local rotation quaternion
/// within 0.08 either side of its starting value. It swings at 0.13 per second one way and 0.12 per
/// second the other.
/// </summary>
[System.Serializable]
public class plataformamovil : UnityEngine.MonoBehaviour
{

	/// <summary>
	/// Being public, sentido sets the first swing direction from the inspector.
	/// </summary>
	public bool sentido;

	private UnityEngine.Quaternion inic;

	public virtual void Start()
	{
		this.inic = this.transform.localRotation;
	}

	public virtual void Update()
	{
		if (!this.sentido)
		{
			UnityEngine.Quaternion localRotation = this.transform.localRotation;
			// With a 0.08 limit, leaving the start takes about 0.62 seconds, and a full swing back
			// over 0.16 takes about 1.33 seconds.
			localRotation.x = this.transform.localRotation.x + 0.13f * UnityEngine.Time.deltaTime;
			this.transform.localRotation = localRotation;
			if (this.transform.localRotation.x > 0.08f + this.inic.x)
			{
				this.sentido = true;
			}
		}
		else
		{
			UnityEngine.Quaternion localRotation = this.transform.localRotation;
			localRotation.x = this.transform.localRotation.x - 0.12f * UnityEngine.Time.deltaTime;
			this.transform.localRotation = localRotation;
			if (this.transform.localRotation.x < this.inic.x - 0.08f)
			{
				this.sentido = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
