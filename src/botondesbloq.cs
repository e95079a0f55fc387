/*
 * Sizes and places a lock button from the screen size, moves it again when the device orientation
 * changes, and starts the unlock purchase when it is tapped while locked; the image switches once
 * the saved Desbloq preference is 1.
 */
using UnityEngine;

[System.Serializable]
 public class botondesbloq : MonoBehaviour 
{
	private float scrfactor=1;

	public static bool Pillada;
	private Vector2 PosOrig;
	RaycastHit hitInfo = new RaycastHit();
	private DeviceOrientation hori;
	public Texture2D ImagenLock;
	public Texture2D ImagenUnLock; 


	// Use this for initialization
	void Start () 
	{
		float dpic=Screen.dpi;
		
		if (dpic!=0) scrfactor=2*(dpic)/288;
		
		if (dpic<144) scrfactor=1;
		// Example: an 800-high, 480-wide screen gives alto 640 and ancho about 1.61; 320 times
		// 1.61 exceeds 480, so ancho becomes 480/320, which is 1.5.
		float alto=Screen.height*0.8f;
		float ancho=alto/398;
		if ((320*ancho)>Screen.width) 
			ancho=Screen.width/320f;
		scrfactor=ancho;
		// Left edge sits 70 times scrfactor left of screen centre, e.g. 135 on a 480-wide screen
		// at factor 1.5.
		float posizq=(Screen.width/2)-(scrfactor*70);
		
		Rect inset=this.GetComponent<GUITexture>().pixelInset;
		inset.x=posizq;
		inset.width=64*scrfactor;
		inset.height=64*scrfactor;
		
		inset.y=-87*scrfactor;
		this.GetComponent<GUITexture>().pixelInset=inset;
	
		PosOrig.x=this.GetComponent<GUITexture>().pixelInset.x;
		PosOrig.y=this.GetComponent<GUITexture>().pixelInset.y;
		hori=Input.deviceOrientation;

		
		// A missing key counts as locked and is stored as 0, so later reads of Desbloq find a
		// value.
		if (PlayerPrefs.HasKey("Desbloq"))
		  if (PlayerPrefs.GetInt("Desbloq")==1)
		  {
			this.GetComponent<GUITexture>().texture=ImagenUnLock;  
		  }
		  else
				this.GetComponent<GUITexture>().texture=ImagenLock;

		else
		{
			this.GetComponent<GUITexture>().texture=ImagenLock;  
			PlayerPrefs.SetInt("Desbloq",0);
		}

	}
	
	
	
	// Update is called once per frame
	void Update () 
	{

		// Only position is recomputed here; size and scrfactor keep their Start values.
		if (hori!=Input.deviceOrientation)
		{
			hori=Input.deviceOrientation;
			float posizq=(Screen.width/2)-(scrfactor*70);
			
			Rect inset=this.GetComponent<GUITexture>().pixelInset;
			inset.x=posizq;

			inset.y=-87*scrfactor;
			this.GetComponent<GUITexture>().pixelInset=inset;
		
			PosOrig.x=this.GetComponent<GUITexture>().pixelInset.x;
			PosOrig.y=this.GetComponent<GUITexture>().pixelInset.y;
		}


		if ((this.GetComponent<GUITexture>().HitTest(Input.mousePosition)) && Input.GetMouseButtonDown(0))
		{
		  // Tapping does nothing once the unlocked image shows; a locked tap messages the
		  // Purchaser on TIENDAGOOGLE and sets interfaceGato.Comprado.
		  if (this.GetComponent<GUITexture>().texture==ImagenLock)
		  {
				GameObject.Find("TIENDAGOOGLE").GetComponent("Purchaser").SendMessage("CompraDesbloq");
			    interfaceGato.Comprado=true;
		   }
	    }



		// Checked every frame, so the image flips as soon as Desbloq is stored as 1 elsewhere.
		if ((this.GetComponent<GUITexture>().texture==ImagenLock)&&(PlayerPrefs.GetInt("Desbloq")==1))
			  this.GetComponent<GUITexture>().texture=ImagenUnLock;  


	}
}
