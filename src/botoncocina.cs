/*
 * Button whose only behavior is raising a shared flag when PulsaBoton is called.
 */
using UnityEngine;

[System.Serializable]
 public class botoncocina : MonoBehaviour 
{
	private float scrfactor=1;
	
	
	/// <summary>
	/// Static, so every instance shares one value; this class only ever sets it to true.
	/// </summary>
	public static bool Pillada;
	private Vector2 PosOrig;
	RaycastHit hitInfo = new RaycastHit();
	private DeviceOrientation hori;
	private Rect Original;
		
	public static bool Vibra;
	private bool sentido=false;

	public void PulsaBoton()
	{
		Pillada=true;
	}
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		 
	}
}
