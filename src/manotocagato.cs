/// <summary>
/// Lets the player drag this object with the pointer and reports through the static TocaGato flag
/// whether the pointer is over the object named "Gatito". BotonPulsado starts the drag and
/// SoltamosBoton ends it. Update moves the object and casts a ray while the drag lasts. Start
/// records the position that SoltamosBoton restores.
/// </summary>
[System.Serializable]
public class manotocagato : UnityEngine.MonoBehaviour
{

	private float scrfactor = 1f;

	private bool Pillada;

	/// <summary>
	/// Only x and y are stored and restored; z is never changed, either by dragging or by release.
	/// </summary>
	private UnityEngine.Vector2 PosOrig;

	[System.NonSerialized]
	public static bool TocaGato;

	[System.NonSerialized]
	public static bool Primero;

	private UnityEngine.RaycastHit hitInfo;

	public virtual void Start()
	{
		this.PosOrig.x = this.transform.position.x;
		this.PosOrig.y = this.transform.position.y;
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
		// Releasing without a drag only clears TocaGato and leaves the position alone.
		if (this.Pillada)
		{
			this.Pillada = false;
			manotocagato.Primero = false;
			UnityEngine.Vector3 vector = this.transform.position;
			vector.x = this.PosOrig.x;
			this.transform.position = vector;
			UnityEngine.Vector3 vector2 = this.transform.position;
			vector2.y = this.PosOrig.y;
			this.transform.position = vector2;
		}
	}

	public virtual void Update()
	{
		object obj = null;
		if (this.Pillada)
		{
			UnityEngine.Vector3 vector = this.transform.position;
			// Pointer pixel coordinates go straight into the world position, so the object follows
			// the pointer one unit per pixel.
			vector.x = UnityEngine.Input.mousePosition.x;
			this.transform.position = vector;
			UnityEngine.Vector3 vector2 = this.transform.position;
			vector2.y = UnityEngine.Input.mousePosition.y;
			this.transform.position = vector2;
			UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
			// The Raycast bool is boxed into obj, so obj is non-null on every drag frame, whether
			// or not the ray hit anything within 50 units.
			obj = UnityEngine.Physics.Raycast(ray, out this.hitInfo, 50f);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(obj, null))
		{
			obj = null;
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.hitInfo, null))
			{
				manotocagato.TocaGato = false;
				// TocaGato is cleared and set again each drag frame, so it is true only while the
				// hit object's name is exactly "Gatito".
				if (this.hitInfo.transform && this.hitInfo.transform.gameObject.name == "Gatito")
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
