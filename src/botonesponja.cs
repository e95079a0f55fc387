/*
 * Lets the player drag a sponge and then a towel over the kitten, showing progress bars for
 * washing and drying. Start loads the saved level and skin, sizes both GUITextures from the screen
 * dpi and remembers their home positions. Update drags whichever one is held and raycasts to an
 * object named "gatito". Washing fills Limpio to 100, then rewards and saves the kitten and shows
 * the towel. Drying fills Secado, lowers NivelAgua and drives the begging animation. Start must
 * run before Update and OnGUI, which rely on scrfactor and the saved positions.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class botonesponja : MonoBehaviour
{
	private DeviceOrientation hori;
	private float scrfactor = 1;
	private bool Pillada = false;
	private bool PilladaT = false;
	private Vector2 PosOrig;
	private Vector2 PosOrigT;

	public ParticleSystem Particulas;
	public Animator animator;
	public GUISkin BoxSkin;
	public Texture2D progressBarFull;
	private float Limpio = 0;
	private float Secado = 0;

	public AudioClip LLeno;
	private bool SonidoFinal = false;

	/// <summary>
	/// Static, so it is shared through the class; the last instance to run Start sets it.
	/// </summary>
	public static GUITexture texturabtn;

	public GUITexture Toalla;

	public Texture2D[] Pieles;

	public Renderer mallagato;

	/// <summary>
	/// Holds the values LoadSavedData reads from PlayerPrefs and SaveDataPlayer writes back.
	/// </summary>
	private PPlayerLevel PNivel = new PPlayerLevel();

	public virtual void Start()
	{
		LoadSavedData();
		// LoadSavedData runs first, so the saved skin index is used. That index must fall inside
		// Pieles.
		mallagato.material.mainTexture = Pieles[PNivel.piel];

		// The pink cat overrides the skin: index 7 when dirty and 6 when clean, so Pieles needs at
		// least eight entries.
		if (PlayerPrefs.HasKey("GatoRosa") && PlayerPrefs.GetInt("GatoRosa") == 1)
		{
			if (PNivel.sucio)
				mallagato.material.mainTexture = Pieles[7];
			else
				mallagato.material.mainTexture = Pieles[6];
		}

		Debug.Log("Piel: " + PNivel.piel);

		float resolution = Screen.dpi;
		Debug.Log("Res: " + resolution);
		// A dpi of 0 or anything under 144 gives 1. Otherwise the factor is floored to whole
		// steps: 160 dpi gives 1.11 and then 1, 320 gives 2.22 and then 2.
		if (resolution != 0)
			scrfactor = 2 * resolution / 288;
		if (resolution < 144)
			scrfactor = 1;
		scrfactor = Mathf.Floor(scrfactor);

		var x = -Screen.width / 2;
		Rect inset = GetComponent<GUITexture>().pixelInset;
		// Screen.width is an int, so with width 480 the offset is -240. Rect is a struct, so every
		// field change below is made on a copy and written back.
		inset.x = x;
		GetComponent<GUITexture>().pixelInset = inset;

		inset = GetComponent<GUITexture>().pixelInset;
		inset.width = 128 * scrfactor;
		GetComponent<GUITexture>().pixelInset = inset;

		inset = GetComponent<GUITexture>().pixelInset;
		inset.height = 58 * scrfactor;
		GetComponent<GUITexture>().pixelInset = inset;

		hori = Input.deviceOrientation;

		// With height 800 and scrfactor 1: 400 - 58 - 50 = 292.
		var y = (Screen.height / 2) - GetComponent<GUITexture>().pixelInset.height - (50 * scrfactor);

		inset = GetComponent<GUITexture>().pixelInset;
		inset.y = y;
		GetComponent<GUITexture>().pixelInset = inset;

		// The home position the sponge snaps back to when it is released.
		PosOrig.x = GetComponent<GUITexture>().pixelInset.x;
		PosOrig.y = GetComponent<GUITexture>().pixelInset.y;

		texturabtn = GetComponent<GUITexture>();

		Rect toallaInset = Toalla.pixelInset;
		toallaInset.width = 128 * scrfactor;
		Toalla.pixelInset = toallaInset;

		toallaInset = Toalla.pixelInset;
		toallaInset.height = 80 * scrfactor;
		Toalla.pixelInset = toallaInset;

		toallaInset = Toalla.pixelInset;
		toallaInset.x = GetComponent<GUITexture>().pixelInset.x;
		Toalla.pixelInset = toallaInset;

		toallaInset = Toalla.pixelInset;
		// Places the towel under the sponge. With the numbers above: 292 - 58 - 20 = 214, at the
		// sponge's x.
		toallaInset.y = (GetComponent<GUITexture>().pixelInset.y - GetComponent<GUITexture>().pixelInset.height) - (20 * scrfactor);
		Toalla.pixelInset = toallaInset;

		PosOrigT.x = Toalla.pixelInset.x;
		PosOrigT.y = Toalla.pixelInset.y;

		// Hidden until a full wash turns it on.
		Toalla.enabled = false;

		int soundEnabled = 1;

		// A missing "musica" key means sound on; only a stored 0 mutes.
		if (PlayerPrefs.HasKey("musica"))
			soundEnabled = PlayerPrefs.GetInt("musica");
		else
			soundEnabled = 1;

		if (soundEnabled == 0)
			GetComponent<AudioSource>().mute = true;
		else
			GetComponent<AudioSource>().mute = false;
	}

	public virtual void Update()
	{
		RaycastHit h;
		Ray ray;

		// Floor(y) == 0 holds for 0 ≤ y < 1. The start of the punch is skipped while the kitten is
		// already punching or begging.
		if (Mathf.Floor(GameObject.Find("NivelAgua").transform.position.y) == 0 && !animator.GetBool("Punch") && !animator.GetBool("Suplica"))//vaso lleno
		{
			animator.SetBool("SeLame", false);
			animator.SetBool("DePie", false);
			animator.SetBool("Sentado", false);
			animator.SetBool("Punch", true);
		}

		if (GameObject.Find("NivelAgua").transform.position.y > 0.006f)
			if (animator.GetBool("Punch") == true)
			{
				animator.SetBool("Sentado", true);
				animator.SetBool("Punch", false);
			}

		// The water-level checks above run every frame; everything below runs only while the
		// sponge is shown.
		if (!GetComponent<GUITexture>().enabled)
			return;

		// Pressing on the sponge starts a new drag from zero progress. The towel works the same
		// way below.
		if (GetComponent<GUITexture>().HitTest(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			Pillada = true;
			Limpio = 0;
		}

		if (Toalla.HitTest(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			PilladaT = true;
			Secado = 0;
		}

		if (Input.GetMouseButtonUp(0))
		{
			if (Pillada == true)
			{
				Pillada = false;
				Particulas.enableEmission = false;
				animator.SetBool("SeLame", false);
				animator.SetBool("DePie", true);
				animator.SetBool("Sentado", false);

				// A wash released before 100 is lost, while a finished one stays at 100, which
				// OnGUI keeps showing while the towel is not held.
				if (Limpio < 100)
					Limpio = 0;

				SonidoFinal = false;
				Debug.Log("Suelto esponja");
				Rect inset = GetComponent<GUITexture>().pixelInset;
				inset.x = PosOrig.x;
				GetComponent<GUITexture>().pixelInset = inset;

				inset = GetComponent<GUITexture>().pixelInset;
				inset.y = PosOrig.y;
				GetComponent<GUITexture>().pixelInset = inset;
			}
			if (PilladaT == true)
			{
				Rect toallaInset = Toalla.pixelInset;
				toallaInset.x = PosOrigT.x;
				Toalla.pixelInset = toallaInset;

				toallaInset = Toalla.pixelInset;
				toallaInset.y = PosOrigT.y;
				Toalla.pixelInset = toallaInset;

				PilladaT = false;

				if (Secado < 100)
					Secado = 0;

				SonidoFinal = false;

				animator.SetBool("SeLame", false);
				animator.SetBool("DePie", true);
				animator.SetBool("Sentado", false);
			}
		}

		if (Pillada)
		{
			Rect inset = GetComponent<GUITexture>().pixelInset;
			// Centres the texture under the pointer. For example, width 480, mouse x 240 and
			// sponge width 128 give -64, so the sponge spans -64 to 64 around its object's point.
			inset.x = -Screen.width / 2 +
				Input.mousePosition.x - GetComponent<GUITexture>().pixelInset.width / 2;
			GetComponent<GUITexture>().pixelInset = inset;

			inset = GetComponent<GUITexture>().pixelInset;
			inset.y = -Screen.height / 2 +
				Input.mousePosition.y - GetComponent<GUITexture>().pixelInset.height / 2;
			GetComponent<GUITexture>().pixelInset = inset;
		}

		if (PilladaT)
		{
			Rect toallaInset = Toalla.pixelInset;
			toallaInset.x = -Screen.width / 2 + Input.mousePosition.x - Toalla.pixelInset.width / 2;
			Toalla.pixelInset = toallaInset;

			toallaInset = Toalla.pixelInset;
			toallaInset.y = -Screen.height / 2 + Input.mousePosition.y - Toalla.pixelInset.height / 2;
			Toalla.pixelInset = toallaInset;
		}

		if (Pillada || PilladaT)
		{
			Debug.Log("Mouse is down");

			ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			// Rays reach 50 units, and only an object named exactly "gatito" counts; any other hit
			// stops the particles.
			if (!Physics.Raycast(ray, out h, 50))
				Particulas.enableEmission = false;
			else if (h.transform != null)
					if (h.transform.gameObject.name == "gatito")
					{
						if (!animator.GetBool("Suplica"))
						{
							animator.SetBool("SeLame", true);
							animator.SetBool("Sentado", true);
							animator.SetBool("DePie", false);
						}
						if (Pillada == true)
						{
							Particulas.enableEmission = true;

							// At 15 per second, a full wash takes about 6.7 seconds of rubbing.
							Limpio = Limpio + (Time.deltaTime * 15);

							if (Limpio > 100)
							{
								Limpio = 100;
								// SonidoFinal limits the sound and reward to one per drag;
								// releasing resets it.
								if (SonidoFinal == false)
								{
									SonidoFinal = true;
									GetComponent<AudioSource>().PlayOneShot(LLeno);
									animator.SetBool("SeLame", false);
									animator.SetBool("DePie", true);

									PNivel.contasucio = 0;
									Toalla.enabled = true;

									// The reward applies only to a dirty kitten. Skins 3 to 5 map
									// back to 0 to 2; for example, piel 4 becomes 1. The pink cat
									// keeps Pieles[6] because of the check below.
									if (PNivel.sucio == true)
									{
										if (PlayerPrefs.HasKey("GatoRosa") && PlayerPrefs.GetInt("GatoRosa") == 1)
											mallagato.material.mainTexture = Pieles[6];

										PNivel.sucio = false;

										if (PNivel.piel > 2)
											PNivel.piel = PNivel.piel - 3;

										PNivel.nivel += 1;
										if (mallagato.material.mainTexture != Pieles[6])
											mallagato.material.mainTexture = Pieles[PNivel.piel];
										PNivel.contasucio = 0;
										SaveDataPlayer();
									}
								}
							}
						}

						if (PilladaT == true)
						{
							Secado = Secado + (Time.deltaTime * 15);

							// While the level is above -0.009, drying lowers it by 0.003 per
							// second.
							if (GameObject.Find("NivelAgua").transform.position.y > -0.009f)
							{
								Vector3 nivelPos = GameObject.Find("NivelAgua").transform.position;
								nivelPos.y -= Time.deltaTime * 0.003f;
								GameObject.Find("NivelAgua").transform.position = nivelPos;
							}

							// Begging starts after about 1.3 seconds of drying (Secado above 20)
							// and ends above 90, after about 6 seconds.
							if (Secado > 20 && !animator.GetBool("Suplica"))
							{
								animator.SetBool("Suplica", true);
								animator.SetBool("SeLame", false);
								animator.SetBool("DePie", false);
								animator.SetBool("Sentado", false);
								animator.SetBool("Punch", false);
								Debug.Log("Suplica ...");
							}
							if (Secado > 90 && animator.GetBool("Suplica") == true)
							{
								animator.SetBool("Suplica", false);
								animator.SetBool("SeLame", false);
								animator.SetBool("DePie", false);
								animator.SetBool("Sentado", false);
							}

							// Clamped so the bar never draws past full width.
							if (Secado > 100)
							{
								Secado = 100;
								if (SonidoFinal == false)
								{
									SonidoFinal = true;
									GetComponent<AudioSource>().PlayOneShot(LLeno);
								}

								animator.SetBool("SeLame", false);
								animator.SetBool("DePie", true);
							}
						}
					}
					else
						Particulas.enableEmission = false;
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = BoxSkin;
		GUI.skin.box.fontSize = (int)(34 * scrfactor);

		float mywidth = 250 * scrfactor;
		int d = 0;

		// The bar is centred, and its width scales with progress: Limpio 50 with mywidth 250 draws
		// 125 pixels, with the floored value in the box.
		if (Pillada == true || (Limpio == 100 && PilladaT == false))
		{
			d = (int)Mathf.Floor(Limpio);
			GUI.DrawTexture(new Rect(Screen.width / 2 - mywidth / 2, 10, mywidth * Limpio / 100, 40 * scrfactor), progressBarFull);
			GUI.Box(new Rect(Screen.width / 2 - mywidth / 2, 10, mywidth, 40 * scrfactor), d.ToString());
		}

		if (PilladaT == true)
		{
			d = (int)Mathf.Floor(Secado);
			GUI.DrawTexture(new Rect(Screen.width / 2 - mywidth / 2, 10, mywidth * Secado / 100, 40 * scrfactor), progressBarFull);
			GUI.Box(new Rect(Screen.width / 2 - mywidth / 2, 10, mywidth, 40 * scrfactor), d.ToString());
		}
	}

	public virtual void LoadSavedData()
	{
		// Each value is overwritten only when its key exists, so a fresh install keeps PNivel's
		// defaults.
		if (PlayerPrefs.HasKey("nivel"))
		{
			PNivel.nivel = PlayerPrefs.GetInt("nivel");
		}

		if (PlayerPrefs.HasKey("contacansa"))
		{
			PNivel.contacansa = PlayerPrefs.GetInt("contacansa");
		}

		if (PlayerPrefs.HasKey("contahambre"))
		{
			PNivel.contahambre = PlayerPrefs.GetInt("contahambre");
		}

		if (PlayerPrefs.HasKey("contasucio"))
		{
			PNivel.contasucio = PlayerPrefs.GetInt("contasucio");
		}

		if (PlayerPrefs.HasKey("nombre"))
		{
			PNivel.nombre = PlayerPrefs.GetString("nombre");
		}

		if (PlayerPrefs.HasKey("piel"))
		{
			PNivel.piel = PlayerPrefs.GetInt("piel");
		}

		// The skin is applied only for indices 0 to 5, and any index above 2 marks the kitten as
		// dirty.
		if (PNivel.piel > -1 && PNivel.piel < 6)
			mallagato.material.mainTexture = Pieles[PNivel.piel];

		if (PNivel.piel > 2)
			PNivel.sucio = true;
	}

	public virtual void SaveDataPlayer()
	{
		// Writes all six values together, so they stay consistent with what LoadSavedData reads.
		PlayerPrefs.SetInt("nivel", PNivel.nivel);

		PlayerPrefs.SetInt("contacansa", PNivel.contacansa);

		PlayerPrefs.SetInt("contahambre", PNivel.contahambre);

		PlayerPrefs.SetInt("contasucio", PNivel.contasucio);

		PlayerPrefs.SetString("nombre", PNivel.nombre);

		PlayerPrefs.SetInt("piel", PNivel.piel);
	}
}
