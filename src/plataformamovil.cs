[System.Serializable]
public class plataformamovil : UnityEngine.MonoBehaviour
{

	public bool sentido;

	private UnityEngine.Quaternion inic;

	public virtual void Start()
	{
		this.inic = ((UnityEngine.Component)this).transform.localRotation;
	}

	public virtual void Update()
	{
		if (!this.sentido)
		{
			float num = ((UnityEngine.Component)this).transform.localRotation.x + 0.13f * UnityEngine.Time.deltaTime;
			UnityEngine.Quaternion localRotation = ((UnityEngine.Component)this).transform.localRotation;
			localRotation.x = num;
			((UnityEngine.Component)this).transform.localRotation = localRotation;
			if (((UnityEngine.Component)this).transform.localRotation.x > 0.08f + this.inic.x)
			{
				this.sentido = true;
			}
		}
		else
		{
			float num = ((UnityEngine.Component)this).transform.localRotation.x - 0.12f * UnityEngine.Time.deltaTime;
			UnityEngine.Quaternion localRotation = ((UnityEngine.Component)this).transform.localRotation;
			localRotation.x = num;
			((UnityEngine.Component)this).transform.localRotation = localRotation;
			if (((UnityEngine.Component)this).transform.localRotation.x < this.inic.x - 0.08f)
			{
				this.sentido = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
