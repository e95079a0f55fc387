[System.Serializable]
public class manotocagato : UnityEngine.MonoBehaviour
{

	private float scrfactor = 1f;

	private bool Pillada;

	private UnityEngine.Vector2 PosOrig;

	[System.NonSerialized]
	public static bool TocaGato;

	[System.NonSerialized]
	public static bool Primero;

	private UnityEngine.RaycastHit hitInfo;

	public virtual void Start()
	{
		this.PosOrig.x = ((UnityEngine.Component)this).transform.position.x;
		this.PosOrig.y = ((UnityEngine.Component)this).transform.position.y;
		manotocagato.Primero = false;
		manotocagato.TocaGato = false;
	}

	public virtual void BotonPulsado()
	{
		this.Pillada = true;
	}

	public virtual void SoltamosBoton()
	{
		manotocagato.TocaGato = false;
		if (this.Pillada)
		{
			this.Pillada = false;
			manotocagato.Primero = false;
			float num = this.PosOrig.x;
			UnityEngine.Vector3 vector = ((UnityEngine.Component)this).transform.position;
			vector.x = num;
			((UnityEngine.Component)this).transform.position = vector;
			num = this.PosOrig.y;
			UnityEngine.Vector3 vector2 = ((UnityEngine.Component)this).transform.position;
			vector2.y = num;
			((UnityEngine.Component)this).transform.position = vector2;
		}
	}

	public virtual void Update()
	{
		object obj = null;
		if (this.Pillada)
		{
			float num = UnityEngine.Input.mousePosition.x;
			UnityEngine.Vector3 vector = ((UnityEngine.Component)this).transform.position;
			vector.x = num;
			((UnityEngine.Component)this).transform.position = vector;
			num = UnityEngine.Input.mousePosition.y;
			UnityEngine.Vector3 vector2 = ((UnityEngine.Component)this).transform.position;
			vector2.y = num;
			((UnityEngine.Component)this).transform.position = vector2;
			UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
			float maxDistance = 50f;
			obj = UnityEngine.Physics.Raycast(ray, out this.hitInfo, maxDistance);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(obj, null))
		{
			obj = null;
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.hitInfo, null))
			{
				manotocagato.TocaGato = false;
				if (this.hitInfo.transform && ((UnityEngine.Object)((UnityEngine.Component)this.hitInfo.transform).gameObject).name == "Gatito")
				{
					manotocagato.TocaGato = true;
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
