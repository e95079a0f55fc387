/// <summary>
/// Copies the shared static texto into this object's TextMesh every frame, so every instance shows
/// the same string.
/// </summary>
[System.Serializable]
public class pontexto3d : UnityEngine.MonoBehaviour
{

	[System.NonSerialized]
	public static string texto;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		UnityEngine.TextMesh textMesh = (UnityEngine.TextMesh)this.gameObject.GetComponent(typeof(UnityEngine.TextMesh));
		textMesh.text = pontexto3d.texto;
	}

	public virtual void Main()
	{
	}
}
