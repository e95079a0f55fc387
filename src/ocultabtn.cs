/// <summary>
/// A clickable GUITexture that puts the object named "Pelota" back at a fixed point and cycles the
/// renderer's texture through the Pieles array.
/// </summary>
[System.Serializable]
public class ocultabtn : UnityEngine.MonoBehaviour
{

	public UnityEngine.Texture2D[] Pieles;

	public UnityEngine.Renderer rend;

	private int piel;

	public virtual void Start()
	{
		UnityEngine.Rect rect = this.GetComponent<UnityEngine.GUITexture>().pixelInset;
		// Integer division halves the width, so on a 1024-pixel-wide screen the inset x becomes
		// -512.
		rect.x = -UnityEngine.Screen.width / 2;
		this.GetComponent<UnityEngine.GUITexture>().pixelInset = rect;
	}

	public virtual void Update()
	{
	}

	public virtual void OnMouseDown()
	{
		UnityEngine.GameObject.Find("Pelota").transform.position = new UnityEngine.Vector3(2.58f, 0.18f, -1.36f);
		this.rend.material.mainTexture = this.Pieles[this.piel];
		// piel cycles 0, 1, 2, 0, so Pieles needs at least three textures. From piel 2, texture 2
		// is shown and the counter wraps to 0.
		if (++this.piel > 2)
		{
			this.piel = 0;
		}
	}

	public virtual void Main()
	{
	}
}
