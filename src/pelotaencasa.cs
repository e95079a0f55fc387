[System.Serializable]
public class pelotaencasa : UnityEngine.MonoBehaviour
{

	public UnityEngine.AudioClip SonidoBote;

	private int Pelotas;

	public UnityEngine.GameObject Explo;

	public virtual void OnCollisionEnter(UnityEngine.Collision hit)
	{
		((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().Stop();
		((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().PlayOneShot(this.SonidoBote);
		if (((UnityEngine.Object)hit.transform).name == "Gatito" || ((UnityEngine.Object)hit.transform).name == "Gatito2" || ((UnityEngine.Object)hit.transform).name == "Gatito3")
		{
			if (((UnityEngine.Object)((UnityEngine.Component)this).transform).name == "Pelotas")
			{
				UnityEngine.GameObject gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.Explo, ((UnityEngine.Component)this).transform.position, ((UnityEngine.Component)this).transform.rotation);
				gameObject.transform.localScale = new UnityEngine.Vector3(0.5f, 0.5f, 0.5f);
				UnityEngine.Object.Destroy(gameObject, 0.5f);
				UnityEngine.Object.Destroy(((UnityEngine.Component)((UnityEngine.Component)this).transform).gameObject, 0.1f);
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
		if (Boo.Lang.Runtime.RuntimeServices.ToBool(GatoEnCasa.EnJardin))
		{
			if (((UnityEngine.Component)this).transform.position.y < -2f || ((UnityEngine.Component)this).transform.position.x < -10f || ((UnityEngine.Component)this).transform.position.z < -2.8f || ((UnityEngine.Component)this).transform.position.z > 1.37f)
			{
				((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().PlayOneShot(this.SonidoBote);
				((UnityEngine.Component)this).transform.position = new UnityEngine.Vector3(UnityEngine.Random.Range(-5.5f, -8.8f), 1.305f, UnityEngine.Random.Range(-0.4f, 0.72f));
				((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().velocity = new UnityEngine.Vector3(0, 0, 0);
			}
		}
		else if (((UnityEngine.Component)this).transform.position.y < -2f || ((UnityEngine.Component)this).transform.position.x > 3.44f || ((UnityEngine.Component)this).transform.position.x < -0.53f || ((UnityEngine.Component)this).transform.position.z < -2.8f || ((UnityEngine.Component)this).transform.position.z > 1.37f)
		{
			((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().PlayOneShot(this.SonidoBote);
			((UnityEngine.Component)this).transform.position = new UnityEngine.Vector3(UnityEngine.Random.Range(0.52f, 2.1f), 1.305f, UnityEngine.Random.Range(-0.4f, 0.72f));
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().velocity = new UnityEngine.Vector3(0, 0, 0);
		}
	}

	public virtual void MultiplicaMuchas()
	{
		this.Pelotas++;
		if (this.Pelotas > 10)
		{
			return;
		}
		if (Boo.Lang.Runtime.RuntimeServices.ToBool(GatoEnCasa.EnJardin))
		{
			for (int i = 0; i < 1; i++)
			{
				UnityEngine.Transform transform = null;
				transform = (UnityEngine.Transform)UnityEngine.Object.Instantiate(((UnityEngine.Component)this).transform, new UnityEngine.Vector3(UnityEngine.Random.Range(-5.5f, -8.8f), 1.305f, UnityEngine.Random.Range(-0.4f, 0.72f)), ((UnityEngine.Component)this).transform.rotation);
				((UnityEngine.Object)transform).name = "Pelotas";
			}
		}
		else
		{
			for (int j = 0; j < 1; j++)
			{
				UnityEngine.Transform transform = (UnityEngine.Transform)UnityEngine.Object.Instantiate(((UnityEngine.Component)this).transform, new UnityEngine.Vector3(UnityEngine.Random.Range(0.52f, 2.1f), 1.305f, UnityEngine.Random.Range(-0.4f, 0.72f)), ((UnityEngine.Component)this).transform.rotation);
				((UnityEngine.Object)transform).name = "Pelotas";
			}
		}
	}

	public virtual void Main()
	{
	}
}
