/*
 * Runs a scrollable shop in which a points balance stored in PlayerPrefs buys, sells or equips
 * twenty items. Start picks a language row and loads saved state. Update turns vertical pointer
 * drags into scrolling and handles Escape. OnGUI draws each row and sends its buttons to Compra
 * (buy) or ColocaStock (sell or set). Item index i is shared by productos, precios, imagenes and
 * every switch case, so all of them must stay aligned. Ownership is kept only in PlayerPrefs keys,
 * which OnGUI rereads every frame, so a purchase appears on the next repaint.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

/// <summary>
/// An AudioSource is required because OpenLevel, Compra and ColocaStock each play beep through
/// GetComponent&lt;AudioSource&gt;().
/// </summary>
[Serializable]
[RequireComponent(typeof(AudioSource))]
public class tiendajs : MonoBehaviour
{
	/// <summary>
	/// Scale factor against a 480-unit reference height, multiplied into every rect and font size.
	/// OnGUI recomputes it each pass as 0.8 of the screen height divided by 480, so a 600-pixel
	/// screen gives 480 / 480 = 1.0.
	/// </summary>
	private float scrfactor = 1f;
	public AudioClip beep;
	public GUISkin Skin;
	public GUISkin OtroSkin;
	public Texture2D Fondomenu;
	public Texture2D cabecera;
	public Texture2D fondoicon;
	/// <summary>
	/// Set when Close is pressed, so OnGUI returns before drawing anything while the scene change
	/// is pending.
	/// </summary>
	private bool Oculta;
	private Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Points balance shown in the header. Compra and ColocaStock reload it from the puntos key
	/// before changing it, and they write it back only when a change succeeds.
	/// </summary>
	private int Mispuntos;
	private int PuntosAntes;
	/// <summary>
	/// Status text drawn beside the balance: a shortfall, the food stock, the already-owned notice,
	/// an item name or the removed notice.
	/// </summary>
	private string sError;
	/// <summary>
	/// Row index into frases and productos, set in Start from the system language; 1 (English) is
	/// the fallback.
	/// </summary>
	private int idioma = 1;
	/// <summary>
	/// Becomes true once the held pointer has moved more than 10 pixels vertically. While it is
	/// set, OnGUI ignores the shop buttons, so a scroll gesture does not buy or sell anything.
	/// </summary>
	private bool isDragging;
	private Vector2 startTouch = Vector2.zero;
	/// <summary>
	/// Interface words, one row per idioma value. Columns: 0 buy, 1 close, 2 already owned, 3 sell,
	/// 4 set, 5 removed.
	/// </summary>
	private string[][] frases = new string[][]
	{
		new string[]
		{
			"Comprar",
			"Salir",
			"lo tienes",
			"Vender",
			"Fijar",
			"Quitado"
		},
		new string[]
		{
			"Buy",
			"Close",
			"you got it",
			"Sell",
			"Set",
			"Removed"
		},
		new string[]
		{
			"acheter",
			"Sortez",
			"vous l'avez",
			"Vendre",
			"Fixé",
			"Supprimé"
		},
		new string[]
		{
			"kaufen",
			"herausgehen",
			"Sie haben es",
			"verkaufen",
			"setzen",
			"entfernt"
		},
		new string[]
		{
			"купить",
			"выйти",
			"Вы получили это",
			"продать",
			"указан",
			"Удалены"
		},
		new string[]
		{
			"Sprzedam",
			"Zostaw",
			"masz go",
			"sprzedać",
			"Ustaw",
			"usunięto"
		},
		new string[]
		{
			"Compre",
			"Deixar",
			"Você entendeu",
			"Vender",
			"Defina",
			"Removido"
		},
		new string[]
		{
			"Compra",
			"Lasciare",
			"Avete ottenuto",
			"Vendere",
			"Fissare",
			"Rimosso"
		}
	};
	/// <summary>
	/// Item names, one row of twenty per language. Column i must match precios[i], imagenes[i] and
	/// the case numbers used in Compra, ColocaStock and the ownership checks in OnGUI.
	/// </summary>
	private string[][] productos = new string[][]
	{
		new string[]
		{
			"Kit Halloween",
			"Comida",
			"Collar",
			"Poste rascador",
			"Gatito negro",
			"Gatito pardo",
			"Gatito beige",
			"Tapicería verde",
			"Tapicería roja",
			"Tapicería gris",
			"Amigo siamés",
			"Un amigo en casa",
			"Sombrero",
			"Gorro Fiesta",
			"Santa Claus",
			"Gafas de sol",
			"Gafas de sol 2",
			"Gafas modernas",
			"Robot Insecto",
			"Gato Rosa"
		},
		new string[]
		{
			"Kit Halloween",
			"Food",
			"Necklace",
			"Scraper Post",
			"black kitten",
			"brown kitten",
			"beige kitten",
			"Green Tapestry",
			"Red Tapestry",
			"gray upholstery",
			"Siamese friend",
			"A friend at home",
			"hat ",
			"Hat Party",
			"Santa hat",
			"sunglasses",
			"Sunglasses 2",
			"modern glasses",
			"Insect robot",
			"Pink cat"
		},
		new string[]
		{
			"Kit Halloween",
			"Nourriture",
			"Collier",
			"racleur Poste",
			"chat noir",
			"chaton brun",
			"chaton beige",
			"Green Tapisserie",
			"Rouge Tapisserie",
			"Sellerie gris",
			"Ami siamois ",
			"Un ami à la maison ",
			"Chapeau",
			"Chapeau de fête",
			"Chapeau de Santa",
			"Lunettes de soleil",
			"Lunettes de soleil 2",
			"Lunettes modernes",
			"Robot insecte",
			"Chaton rose"
		},
		new string[]
		{
			"Kit Halloween",
			"Lebensmittel",
			"Halsband",
			"Schaber",
			"Schwarze Kätzchen",
			"Brown Kätzchen",
			"Beige Kätzchen",
			"Grüne Tapisserie",
			"Red Tapestry",
			"graue Polster",
			"Siamese Freund",
			"Ein Freund zu Hause",
			"Hut",
			"Hut Party",
			"Nikolausmütze",
			"Sonnenbrille",
			"Sonnenbrille 2",
			" moderne Gläser",
			"Insect Roboter",
			"Katze rosa"
		},
		new string[]
		{
			"Комплект Хэллоуин",
			"Продукты питания",
			"ошейник",
			"скребок",
			"черный котенок",
			"коричневый котенок",
			"бежевый котенок",
			"Зеленый Гобелен",
			"Красный Гобелен",
			"серый обивка",
			"сиамские друг",
			"друг дома",
			" шляпа",
			"праздничный колпак",
			"Санта шляпу",
			"очки",
			"очки 2",
			"современные очки",
			"Насекомое Robot",
			"Kitty розовый"
		},
		new string[]
		{
			"Zestaw Halloween",
			"jedzenie",
			"Obroża",
			"skrobak",
			"czarny kociak",
			"brązowy kotek",
			"beżowy kotek",
			"Zielony Gobelin",
			"Czerwony Gobelin",
			"szara tapicerka",
			"Siamese przyjaciel",
			"przyjaciel w domu",
			"kapelusz",
			"Hat Party",
			"Santa kapelusz",
			"okulary",
			"okulary 2",
			"okulary nowoczesne",
			"owad Robot",
			"Kitty różowy"
		},
		new string[]
		{
			"Kit Dia das Bruxas",
			"Comida",
			"Colar",
			"Raspador",
			"Gatinho preto",
			"Gatinho marrom",
			"Gatinho bege",
			"Estofos Verde",
			"Estofos Vermelho",
			"Estofos cinza",
			"Siamese amigo",
			"Um amigo em casa",
			"chapéu",
			"chapéu do partido",
			"chapéu de Papai",
			"óculos de sol",
			"óculos de Sol 2",
			"óculos modernos",
			"Robot inseto",
			"Kitty rosa"
		},
		new string[]
		{
			"Kit Halloween",
			"Cibo",
			"Collana",
			"Tiragraffi",
			"Gattino nero",
			"Gattino marrone",
			"Gattino beige",
			"Tappezzeria verde",
			"Tappezzeria rosso",
			"Tappezzeria grigio",
			"Amico Siamese",
			"Un amico a casa",
			"Cappello",
			"Cappello Party",
			"cappello di Santa",
			"Occhiali da sole",
			"Occhiali da sole 2 ",
			"Occhiali moderni",
			"Robot insetto",
			"Kitty rosa"
		}
	};
	/// <summary>
	/// Price in points for each item index. Compra subtracts it and ColocaStock refunds it. Compra
	/// writes 0 into an entry when Desbloqueo is 1, so from then on that item also refunds 0 for
	/// the life of this component.
	/// </summary>
	private int[] precios = new int[]
	{
		7500,
		100,
		1800,
		2800,
		15000,
		15000,
		15000,
		9000,
		8000,
		8000,
		45000,
		45000,
		7000,
		8000,
		8000,
		8000,
		8000,
		8000,
		42000,
		65000
	};
	/// <summary>
	/// Item icons assigned in the inspector. OnGUI reads indexes 0 to 19, so the array needs at
	/// least twenty entries.
	/// </summary>
	public Texture2D[] imagenes;
	/// <summary>
	/// Loaded from the piel key in Start and reduced by 3 when above 2, so a stored 4 becomes 1.
	/// </summary>
	private int piel;
	/// <summary>
	/// Bit mask of owned kitten skins from SkinDisponibles: 1 is item 6, 2 is item 4, 4 is item 5.
	/// OnGUI refreshes it from PlayerPrefs on rows 4 to 6 every frame. Compra tests this copy
	/// instead of rereading the key.
	/// </summary>
	private int skdisp;
	private int haypubli = 1;
	/// <summary>
	/// 0 means no furniture colour is owned; 1, 2 and 3 correspond to items 7, 8 and 9.
	/// </summary>
	private int ColorMuebles;
	/// <summary>
	/// Read from Desbloq. At 0 the real prices are shown; at 1 Compra charges nothing; any other
	/// value shows #0 but still charges the full price.
	/// </summary>
	private int Desbloqueo;
	/// <summary>
	/// Loading overlay. While it is active, OnGUI draws nothing, and OpenLevel uses that to hide
	/// the shop during the scene switch.
	/// </summary>
	public GameObject Loading;

	public tiendajs()
	{
	}

	public virtual void Start()
	{
		Desbloqueo = PlayerPrefs.GetInt("Desbloq");
		// Spanish, Catalan and Basque share row 0. Any language without its own row falls back to
		// English row 1.
		SystemLanguage language = Application.systemLanguage;
		if (language == SystemLanguage.English)
		{
			idioma = 1;
		}
		else if (language == SystemLanguage.Spanish)
		{
			idioma = 0;
		}
		else if (language == SystemLanguage.Catalan)
		{
			idioma = 0;
		}
		else if (language == SystemLanguage.Basque)
		{
			idioma = 0;
		}
		else if (language == SystemLanguage.French)
		{
			idioma = 2;
		}
		else if (language == SystemLanguage.German)
		{
			idioma = 3;
		}
		else if (language == SystemLanguage.Russian)
		{
			idioma = 4;
		}
		else if (language == SystemLanguage.Polish)
		{
			idioma = 5;
		}
		else if (language == SystemLanguage.Portuguese)
		{
			idioma = 6;
		}
		else if (language == SystemLanguage.Italian)
		{
			idioma = 7;
		}
		else
		{
			idioma = 1;
		}
		// Screen.dpi is 0 when unknown. A dpi of 288 gives 2 * 288 / 288 = 2, and anything under
		// 144 (including 0) is forced back to 1. OnGUI overwrites the value on its first pass.
		float dpi = Screen.dpi;
		if (dpi != 0f)
		{
			scrfactor = 2f * dpi / 288f;
		}
		if (dpi < 144f)
		{
			scrfactor = 1f;
		}
		// A missing key leaves the balance at 0. A negative stored balance is clamped to 0 in
		// memory only; the key itself is not rewritten.
		if (PlayerPrefs.HasKey("puntos"))
		{
			Mispuntos = PlayerPrefs.GetInt("puntos");
		}
		if (Mispuntos < 0)
		{
			Mispuntos = 0;
		}
		if (PlayerPrefs.HasKey("piel"))
		{
			piel = PlayerPrefs.GetInt("piel");
		}
		if (piel > 2)
		{
			piel -= 3;
		}
		if (PlayerPrefs.HasKey("SkinDisponibles"))
		{
			skdisp = PlayerPrefs.GetInt("SkinDisponibles");
		}
		if (PlayerPrefs.HasKey("MuestraPubli"))
		{
			haypubli = PlayerPrefs.GetInt("MuestraPubli");
		}
		if (PlayerPrefs.HasKey("ColorMuebles"))
		{
			ColorMuebles = PlayerPrefs.GetInt("ColorMuebles");
		}
		Oculta = false;
	}

	/// <summary>
	/// Reads mouse button 0 once per frame. Press, release and hold are exclusive branches, so the
	/// frame of the press only records startTouch.
	/// </summary>
	public virtual void Update()
	{
		if (Mispuntos - PuntosAntes > 50000 && PuntosAntes > 0)
		{
			Mispuntos = PuntosAntes + 50000;
			PuntosAntes = Mispuntos;
			PlayerPrefs.SetInt("puntos", Mispuntos);
		}
		if (Input.GetMouseButtonDown(0))
		{
			startTouch = Input.mousePosition;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			isDragging = false;
		}
		else if (Input.GetMouseButton(0))
		{
			if (!isDragging)
			{
				// Dragging starts only after more than 10 pixels of vertical travel from the press
				// point. Horizontal movement never starts a drag.
				if (!(Mathf.Abs(startTouch.y - Input.mousePosition.y) <= 10f))
				{
					isDragging = true;
				}
			}
			else
			{
				// Screen y grows upward while scroll y grows downward. Moving the pointer up from
				// y 100 to y 130 gives scrollPosition.y minus (100 - 130), which adds 30, so the
				// list follows the finger. Resetting startTouch makes each frame apply only its
				// own delta.
				scrollPosition.y = scrollPosition.y - (startTouch.y - Input.mousePosition.y);
				startTouch = Input.mousePosition;
			}
		}
		// Escape goes to encasa1 through the same coroutine as Close. It does not set Oculta, but
		// Loading becoming active stops OnGUI anyway.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			StartCoroutine_Auto(OpenLevel("encasa1"));
		}
	}

	/// <summary>
	/// Activates Loading first so OnGUI stops drawing and no more buttons fire. It then plays beep
	/// and waits 0.8 seconds before Application.LoadLevel replaces the scene, which leaves that
	/// much time for the beep.
	/// </summary>
	public virtual IEnumerator OpenLevel(string level)
	{
		Loading.SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(beep);
		yield return new WaitForSeconds(0.8f);
		Application.LoadLevel(level);
	}

	public virtual void OnGUI()
	{
		if (!Loading.activeSelf)
		{
			// With an 800-pixel screen height, height is 640 and the scale is 640 / 480 ≈ 1.33.
			// This value replaces whatever Start computed.
			float height = Screen.height * 0.8f;
			float scale = height / 480f;
			scrfactor = scale;
			float top = 30f * scrfactor;
			// The font sizes and widths below are written into the Skin object itself on every
			// pass. Later lines change label.fontSize several times, so each draw call uses the
			// size set just before it.
			GUI.skin = Skin;
			if (!Application.isLoadingLevel)
			{
				if (Oculta)
				{
					return;
				}
				GUI.skin.button.fontSize = (int)(20f * scrfactor);
				GUI.skin.toggle.fontSize = (int)(24f * scrfactor);
				GUI.skin.label.fontSize = (int)(16f * scrfactor);
				GUI.skin.verticalScrollbar.fixedWidth = 15f * scrfactor;
				GUI.skin.horizontalScrollbar.fixedWidth = 15f * scrfactor;
				GUI.skin.verticalScrollbarThumb.fixedWidth = 18f * scrfactor;
				GUI.skin.horizontalScrollbarThumb.fixedWidth = 18f * scrfactor;
				// Both scrollbars are replaced with GUIStyle.none and are not drawn. Scrolling
				// then depends on the drag handling in Update.
				GUI.skin.horizontalScrollbar = GUIStyle.none;
				GUI.skin.verticalScrollbar = GUIStyle.none;
				// Number of rows drawn. It must not exceed the length of imagenes, precios or any
				// productos row.
				int count = 20;
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), Fondomenu);
				// A group 322 units wide, centred horizontally and starting 30 units down. All
				// later rects are relative to it, including the Close button at y 470.
				GUI.BeginGroup(new Rect(Screen.width / 2f - 320f * scrfactor / 2f, top, 322f * scrfactor, 500f * scrfactor));
				GUI.DrawTexture(new Rect(0f, 0f, 310f * scrfactor, 64f * scrfactor), cabecera);
				GUI.skin.label.fontSize = (int)(30f * scrfactor);
				GUI.skin.label.fixedWidth = 0f;
				GUI.Label(new Rect(0f, -4f * scrfactor, 150f * scrfactor, 34f * scrfactor), "Px: " + Mispuntos.ToString());
				GUI.skin.label.fontSize = (int)(30f * scrfactor);
				GUI.Label(new Rect(150f * scrfactor, -4f * scrfactor, 150f * scrfactor, 34f * scrfactor), sError);
				GUI.skin.label.fontSize = (int)(16f * scrfactor);
				// The visible window is 400 units tall, below the 64-unit header. The content is
				// 100 units per row, 2000 units for twenty rows, which gives a scroll range of
				// 1600 units times scrfactor.
				scrollPosition = GUI.BeginScrollView(new Rect(0f, 64f * scrfactor, 320f * scrfactor, 400f * scrfactor), scrollPosition, new Rect(0f, 0f * scrfactor, 320f * scrfactor, 100f * count * scrfactor));
				GUI.skin.label.fixedWidth = 150f * scrfactor;
				// row always equals i, and row * 100 is the vertical offset of each row inside the
				// scroll content.
				int row = 0;
				for (int i = 0; i < count; i++)
				{
					GUI.DrawTexture(new Rect(6f * scrfactor, 100 * row * scrfactor, 300f * scrfactor, 97f * scrfactor), fondoicon);
					GUI.DrawTexture(new Rect(10f * scrfactor, 100 * row * scrfactor + 10f * scrfactor, 80f * scrfactor, 80f * scrfactor), imagenes[i]);
					// Russian names (idioma 4) use 14 instead of 18 as the base font size.
					if (idioma == 4)
					{
						GUI.skin.label.fontSize = (int)(14f * scrfactor);
					}
					else
					{
						GUI.skin.label.fontSize = (int)(18f * scrfactor);
					}
					GUI.Label(new Rect(80f * scrfactor, 5f * scrfactor + 100 * row * scrfactor, 150f * scrfactor, 48f * scrfactor), productos[idioma][i]);
					GUI.skin.label.fontSize = (int)(20f * scrfactor);
					// The price label shows the real price only when Desbloqueo is 0; otherwise it
					// shows #0.
					string text = "#0";
					if (Desbloqueo == 0)
					{
						text = "#" + precios[i].ToString();
					}
					// owned decides whether the second button appears. Each item index maps to its
					// own PlayerPrefs key or bit, and item 1 (food) is never marked owned, so it
					// never gets that button.
					bool owned = false;
					if (i > 3 && i < 7)
					{
						skdisp = PlayerPrefs.GetInt("SkinDisponibles");
						if (i == 4)
						{
							if ((skdisp & 2) != 0)
							{
								owned = true;
							}
						}
						else if (i == 5)
						{
							if ((skdisp & 4) != 0)
							{
								owned = true;
							}
						}
						else if (i == 6 && (skdisp & 1) != 0)
						{
							owned = true;
						}
					}
					if (i == 2 && PlayerPrefs.GetInt("collar") == 1)
					{
						owned = true;
					}
					if (i == 3 && PlayerPrefs.GetInt("rascador") == 1)
					{
						owned = true;
					}
					if (i == 7 && PlayerPrefs.GetInt("ColorMuebles") == 1)
					{
						owned = true;
					}
					if (i == 8 && PlayerPrefs.GetInt("ColorMuebles") == 2)
					{
						owned = true;
					}
					if (i == 9 && PlayerPrefs.GetInt("ColorMuebles") == 3)
					{
						owned = true;
					}
					if (i == 11)
					{
						int friends = PlayerPrefs.GetInt("OtroGatito");
						if ((friends & 1) != 0)
						{
							owned = true;
						}
					}
					if (i == 10)
					{
						int friends = PlayerPrefs.GetInt("OtroGatito");
						if ((friends & 2) != 0)
						{
							owned = true;
						}
					}
					if (i == 0 && PlayerPrefs.GetInt("Halloween") == 1)
					{
						owned = true;
					}
					// Bits of gafas: 1 is item 15, 2 is item 16, 4 is item 17, the same bits
					// Compra sets.
					int glasses = PlayerPrefs.GetInt("gafas");
					if (i == 15 && (glasses & 1) != 0)
					{
						owned = true;
					}
					if (i == 16 && (glasses & 2) != 0)
					{
						owned = true;
					}
					if (i == 17 && (glasses & 4) != 0)
					{
						owned = true;
					}
					// Bits of partyhat: 2 is item 12, 1 is item 13, 4 is item 14, matching Compra.
					int hats = PlayerPrefs.GetInt("partyhat");
					if (i == 12 && (hats & 2) != 0)
					{
						owned = true;
					}
					if (i == 13 && (hats & 1) != 0)
					{
						owned = true;
					}
					if (i == 14 && (hats & 4) != 0)
					{
						owned = true;
					}
					// Any positive Bixo or GatoRosa counts as owned. Both 1 and 2 are used, and
					// ColocaStock toggles between them.
					if (i == 18)
					{
						int robot = PlayerPrefs.GetInt("Bixo");
						if (robot > 0)
						{
							owned = true;
						}
					}
					if (i == 19)
					{
						int pinkCat = PlayerPrefs.GetInt("GatoRosa");
						if (pinkCat > 0)
						{
							owned = true;
						}
					}
					GUI.Label(new Rect(80f * scrfactor, 25f * scrfactor + 100 * row * scrfactor, 85f * scrfactor, 48f * scrfactor), text);
					// GUI.Button is evaluated before !isDragging, so the button still takes the
					// click, but Compra runs only when no drag is in progress. The buy button is
					// drawn even for owned items; in that case Compra refunds the price and shows
					// frases[2].
					if (GUI.Button(new Rect(110f * scrfactor, 55f * scrfactor + 100 * row * scrfactor, 94f * scrfactor, 30f * scrfactor), frases[idioma][0]) && !isDragging)
					{
						Compra(i);
					}
					if (owned)
					{
						// The second button is drawn with OtroSkin, and the code switches back to
						// Skin afterwards so the following rows and the Close button use the main
						// skin.
						GUI.skin = OtroSkin;
						GUI.skin.button.fontSize = (int)(16f * scrfactor);
						string content;
						// Skins (4-6), hats and glasses (12-17), the robot (18) and the pink cat
						// (19) are labelled Set. Items 0, 2, 3 and 7-11 are labelled Sell.
						if (i > 3 && i < 7 || i > 14 || i > 11 && i < 15 || i == 18 || i == 19)
						{
							content = frases[idioma][4];
						}
						else
						{
							content = frases[idioma][3];
						}
						if (GUI.Button(new Rect(240f * scrfactor, 5f * scrfactor + 100 * row * scrfactor, 62f * scrfactor, 30f * scrfactor), content) && !isDragging)
						{
							ColocaStock(i);
						}
						GUI.skin = Skin;
					}
					row = row + 1;
				}
				GUI.EndScrollView();
				// Close sets Oculta before starting OpenLevel, so the next OnGUI pass returns
				// early.
				if (GUI.Button(new Rect(320f * scrfactor / 2f - 150f * scrfactor / 2f, 470f * scrfactor, 150f * scrfactor, 28f * scrfactor), frases[idioma][1]))
				{
					Oculta = true;
					StartCoroutine_Auto(OpenLevel("encasa1"));
				}
				GUI.EndGroup();
			}
		}
	}

	/// <summary>
	/// Buys item cual, a boxed int passed in by OnGUI. It reloads the balance and subtracts the
	/// price; if the result is negative, it restores the balance and shows the shortfall. Otherwise
	/// each case checks its own ownership flag. An item already owned gets its price added back and
	/// the frases[2] notice; a new item has its flag and the new balance saved.
	/// </summary>
	public virtual void Compra(object cual)
	{
		GetComponent<AudioSource>().PlayOneShot(beep);
		int item = RuntimeServices.UnboxInt32(cual);
		int skins = 0;
		if (PlayerPrefs.HasKey("puntos"))
		{
			Mispuntos = PlayerPrefs.GetInt("puntos");
		}
		// This zeroes the shared precios entry itself, not just this one charge.
		if (Desbloqueo == 1)
		{
			precios[item] = 0;
		}
		// Food can be bought any number of times. A missing comida key starts at 200, so the first
		// purchase stores 400 and shows "Stock: 400".
		if (item == 1)
		{
			int food;
			if (PlayerPrefs.HasKey("comida"))
			{
				food = PlayerPrefs.GetInt("comida");
			}
			else
			{
				food = 200;
			}
			food += 200;
			Mispuntos -= precios[item];
			if (Mispuntos < 0)
			{
				// With a balance of 60 and a price of 100, the balance becomes -40, the text reads
				// " faltan 40", and the balance goes back to 60.
				sError = " faltan " + (0 - Mispuntos).ToString();
				Mispuntos += precios[item];
			}
			else
			{
				sError = "Stock: " + food;
				PlayerPrefs.SetInt("comida", food);
				PlayerPrefs.SetInt("puntos", Mispuntos);
			}
		}
		else
		{
			Mispuntos -= precios[item];
			if (Mispuntos < 0)
			{
				sError = " faltan " + (0 - Mispuntos).ToString();
				Mispuntos += precios[item];
			}
			else
			{
				// Clears the status text. A case that finds the item already owned sets it again.
				sError = string.Empty;
				int skinOffset;
				int flags;
				// Keeps the skin in whichever range piel already uses. If the stored piel is 3 to
				// 5, buying item 4 stores 4 rather than 1.
				if (PlayerPrefs.GetInt("piel") > 2)
				{
					skinOffset = 3;
				}
				else
				{
					skinOffset = 0;
				}
				switch (item)
				{
					case 7:
					{
						int furniture = PlayerPrefs.GetInt("ColorMuebles");
						// Only one furniture colour can be held at a time: items 7, 8 and 9 all
						// require ColorMuebles to be 0, so the current colour must be sold before
						// another can be bought.
						switch (furniture)
						{
							case 0:
							{
								PlayerPrefs.SetInt("ColorMuebles", 1);
								PlayerPrefs.SetInt("puntos", Mispuntos);
								break;
							}
							default:
							{
								Mispuntos += precios[item];
								sError = " " + frases[idioma][2];
								break;
							}
						}
						break;
					}
					case 11:
					{
						flags = PlayerPrefs.GetInt("OtroGatito");
						if ((flags & 1) == 0)
						{
							flags |= 1;
							PlayerPrefs.SetInt("OtroGatito", flags);
							PlayerPrefs.SetInt("puntos", Mispuntos);
						}
						else
						{
							Mispuntos += precios[item];
							sError = " " + frases[idioma][2];
						}
						break;
					}
					case 10:
					{
						flags = PlayerPrefs.GetInt("OtroGatito");
						if ((flags & 2) == 0)
						{
							flags |= 2;
							PlayerPrefs.SetInt("OtroGatito", flags);
							PlayerPrefs.SetInt("puntos", Mispuntos);
						}
						else
						{
							Mispuntos += precios[item];
							sError = " " + frases[idioma][2];
						}
						break;
					}
					case 0:
					{
						if (PlayerPrefs.GetInt("Halloween") == 0)
						{
							PlayerPrefs.SetInt("Halloween", 1);
							PlayerPrefs.SetInt("puntos", Mispuntos);
						}
						else
						{
							Mispuntos += precios[item];
							sError = " " + frases[idioma][2];
						}
						break;
					}
					case 8:
					{
						if (PlayerPrefs.GetInt("ColorMuebles") == 0)
						{
							PlayerPrefs.SetInt("ColorMuebles", 2);
							PlayerPrefs.SetInt("puntos", Mispuntos);
						}
						else
						{
							Mispuntos += precios[item];
							sError = " " + frases[idioma][2];
						}
						break;
					}
					case 9:
					{
						if (PlayerPrefs.GetInt("ColorMuebles") == 0)
						{
							PlayerPrefs.SetInt("ColorMuebles", 3);
							PlayerPrefs.SetInt("puntos", Mispuntos);
						}
						else
						{
							Mispuntos += precios[item];
							sError = " " + frases[idioma][2];
						}
						break;
					}
					case 2:
					{
						if (PlayerPrefs.GetInt("collar") == 0)
						{
							PlayerPrefs.SetInt("collar", 1);
							PlayerPrefs.SetInt("puntos", Mispuntos);
						}
						else
						{
							Mispuntos += precios[item];
							sError = " " + frases[idioma][2];
						}
						break;
					}
					case 18:
					{
						if (PlayerPrefs.GetInt("Bixo") == 0)
						{
							// The robot is stored as 2 when bought. ColocaStock later toggles it
							// between 1 and 2, and OnGUI treats any positive value as owned.
							PlayerPrefs.SetInt("Bixo", 2);
							PlayerPrefs.SetInt("puntos", Mispuntos);
						}
						else
						{
							Mispuntos += precios[item];
							sError = " " + frases[idioma][2];
						}
						break;
					}
					case 19:
					{
						if (PlayerPrefs.GetInt("GatoRosa") == 0)
						{
							PlayerPrefs.SetInt("GatoRosa", 2);
							PlayerPrefs.SetInt("puntos", Mispuntos);
						}
						else
						{
							Mispuntos += precios[item];
							sError = " " + frases[idioma][2];
						}
						break;
					}
					case 3:
					{
						if (PlayerPrefs.GetInt("rascador") == 0)
						{
							PlayerPrefs.SetInt("rascador", 1);
							PlayerPrefs.SetInt("puntos", Mispuntos);
						}
						else
						{
							Mispuntos += precios[item];
							sError = " " + frases[idioma][2];
						}
						break;
					}
					case 15:
					{
						flags = PlayerPrefs.GetInt("gafas");
						if ((flags & 1) == 0)
						{
							flags |= 1;
							PlayerPrefs.SetInt("gafas", flags);
							PlayerPrefs.SetInt("puntos", Mispuntos);
						}
						else
						{
							Mispuntos += precios[item];
							sError = " " + frases[idioma][2];
						}
						break;
					}
					case 16:
					{
						flags = PlayerPrefs.GetInt("gafas");
						if ((flags & 2) == 0)
						{
							flags |= 2;
							PlayerPrefs.SetInt("gafas", flags);
							PlayerPrefs.SetInt("puntos", Mispuntos);
						}
						else
						{
							Mispuntos += precios[item];
							sError = " " + frases[idioma][2];
						}
						break;
					}
					case 17:
					{
						flags = PlayerPrefs.GetInt("gafas");
						if ((flags & 4) == 0)
						{
							flags |= 4;
							PlayerPrefs.SetInt("gafas", flags);
							PlayerPrefs.SetInt("puntos", Mispuntos);
						}
						else
						{
							Mispuntos += precios[item];
							sError = " " + frases[idioma][2];
						}
						break;
					}
					case 12:
					{
						flags = PlayerPrefs.GetInt("partyhat");
						if ((flags & 2) == 0)
						{
							flags |= 2;
							PlayerPrefs.SetInt("partyhat", flags);
							PlayerPrefs.SetInt("puntos", Mispuntos);
						}
						else
						{
							Mispuntos += precios[item];
							sError = " " + frases[idioma][2];
						}
						break;
					}
					case 13:
					{
						flags = PlayerPrefs.GetInt("partyhat");
						if ((flags & 1) == 0)
						{
							flags |= 1;
							PlayerPrefs.SetInt("partyhat", flags);
							PlayerPrefs.SetInt("puntos", Mispuntos);
						}
						else
						{
							Mispuntos += precios[item];
							sError = " " + frases[idioma][2];
						}
						break;
					}
					case 14:
					{
						flags = PlayerPrefs.GetInt("partyhat");
						if ((flags & 4) == 0)
						{
							flags |= 4;
							PlayerPrefs.SetInt("partyhat", flags);
							PlayerPrefs.SetInt("puntos", Mispuntos);
						}
						else
						{
							Mispuntos += precios[item];
							sError = " " + frases[idioma][2];
						}
						break;
					}
					// The skin cases test the skdisp copy. A successful purchase also makes the
					// skin current through piel and ORs its bit into SkinDisponibles.
					case 4:
					{
						if ((skdisp & 2) != 0)
						{
							Mispuntos += precios[item];
							sError = " " + frases[idioma][2];
						}
						else
						{
							PlayerPrefs.SetInt("piel", 1 + skinOffset);
							PlayerPrefs.SetInt("puntos", Mispuntos);
							skins = PlayerPrefs.GetInt("SkinDisponibles");
							skins |= 2;
							PlayerPrefs.SetInt("SkinDisponibles", skins);
						}
						break;
					}
					case 5:
					{
						if ((skdisp & 4) != 0)
						{
							Mispuntos += precios[item];
							sError = " " + frases[idioma][2];
						}
						else
						{
							PlayerPrefs.SetInt("piel", 2 + skinOffset);
							PlayerPrefs.SetInt("puntos", Mispuntos);
							skins = PlayerPrefs.GetInt("SkinDisponibles");
							skins |= 4;
							PlayerPrefs.SetInt("SkinDisponibles", skins);
						}
						break;
					}
					case 6:
					{
						if ((skdisp & 1) != 0)
						{
							Mispuntos += precios[item];
							sError = " " + frases[idioma][2];
						}
						else
						{
							PlayerPrefs.SetInt("piel", 0 + skinOffset);
							PlayerPrefs.SetInt("puntos", Mispuntos);
							skins = PlayerPrefs.GetInt("SkinDisponibles");
							skins |= 1;
							PlayerPrefs.SetInt("SkinDisponibles", skins);
						}
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Handles the second button for an owned item. Items 0, 2, 3 and 7-11 are sold back: the flag
	/// is cleared and the current precios value is refunded. Hats, glasses, the robot and the pink
	/// cat toggle what is worn or shown, and skins set piel; none of these change points. sError
	/// starts as the item name, and turning an item off replaces it with frases[5].
	/// </summary>
	public virtual void ColocaStock(object cual)
	{
		GetComponent<AudioSource>().PlayOneShot(beep);
		int item = RuntimeServices.UnboxInt32(cual);
		int skins = 0;
		sError = productos[idioma][item];
		if (PlayerPrefs.HasKey("puntos"))
		{
			Mispuntos = PlayerPrefs.GetInt("puntos");
		}
		int skinOffset;
		if (PlayerPrefs.GetInt("piel") > 2)
		{
			skinOffset = 3;
		}
		else
		{
			skinOffset = 0;
		}
		int friends = PlayerPrefs.GetInt("OtroGatito");
		switch (item)
		{
			case 10:
			{
				if ((friends & 2) != 0)
				{
					// 253 keeps every bit of the low byte except 2, so a stored 3 becomes 1. Any
					// bits above 255 are cleared too.
					friends &= 253;
					Debug.Log(friends);
					PlayerPrefs.SetInt("OtroGatito", friends);
					Mispuntos += precios[item];
					PlayerPrefs.SetInt("puntos", Mispuntos);
				}
				break;
			}
			case 11:
			{
				if ((friends & 1) != 0)
				{
					// 254 clears bit 1 in the same way, so a stored 3 becomes 2.
					friends &= 254;
					Debug.Log(friends);
					PlayerPrefs.SetInt("OtroGatito", friends);
					Mispuntos += precios[item];
					PlayerPrefs.SetInt("puntos", Mispuntos);
				}
				break;
			}
			case 0:
			{
				if (PlayerPrefs.GetInt("Halloween") == 1)
				{
					PlayerPrefs.SetInt("Halloween", 0);
					Mispuntos += precios[item];
					PlayerPrefs.SetInt("puntos", Mispuntos);
				}
				break;
			}
			case 7:
			{
				if (PlayerPrefs.GetInt("ColorMuebles") == 1)
				{
					PlayerPrefs.SetInt("ColorMuebles", 0);
					Mispuntos += precios[item];
					PlayerPrefs.SetInt("puntos", Mispuntos);
				}
				break;
			}
			case 8:
			{
				if (PlayerPrefs.GetInt("ColorMuebles") == 2)
				{
					PlayerPrefs.SetInt("ColorMuebles", 0);
					Mispuntos += precios[item];
					PlayerPrefs.SetInt("puntos", Mispuntos);
				}
				break;
			}
			case 9:
			{
				if (PlayerPrefs.GetInt("ColorMuebles") == 3)
				{
					PlayerPrefs.SetInt("ColorMuebles", 0);
					Mispuntos += precios[item];
					PlayerPrefs.SetInt("puntos", Mispuntos);
				}
				break;
			}
			case 2:
			{
				if (PlayerPrefs.GetInt("collar") == 1)
				{
					PlayerPrefs.SetInt("collar", 0);
					Mispuntos += precios[item];
					PlayerPrefs.SetInt("puntos", Mispuntos);
				}
				break;
			}
			case 18:
			{
				// From 1 the value goes to 2 with the removed notice; from 2, or any other value,
				// it becomes 1.
				if (PlayerPrefs.GetInt("Bixo") == 1)
				{
					PlayerPrefs.SetInt("Bixo", 2);
					sError = frases[idioma][5];
				}
				else
				{
					PlayerPrefs.SetInt("Bixo", 1);
				}
				break;
			}
			case 19:
			{
				if (PlayerPrefs.GetInt("GatoRosa") == 1)
				{
					PlayerPrefs.SetInt("GatoRosa", 2);
					sError = frases[idioma][5];
				}
				else
				{
					PlayerPrefs.SetInt("GatoRosa", 1);
				}
				break;
			}
			case 15:
			{
				// gafaactual holds the glasses being worn: 1 to 3 for items 15 to 17, and 0 for
				// none. Pressing the pair already worn removes it; pressing another pair switches
				// to it.
				if (PlayerPrefs.GetInt("gafaactual") == 1)
				{
					PlayerPrefs.SetInt("gafaactual", 0);
					sError = frases[idioma][5];
				}
				else
				{
					PlayerPrefs.SetInt("gafaactual", 1);
				}
				break;
			}
			case 16:
			{
				if (PlayerPrefs.GetInt("gafaactual") == 2)
				{
					PlayerPrefs.SetInt("gafaactual", 0);
					sError = frases[idioma][5];
				}
				else
				{
					PlayerPrefs.SetInt("gafaactual", 2);
				}
				break;
			}
			case 17:
			{
				if (PlayerPrefs.GetInt("gafaactual") == 3)
				{
					PlayerPrefs.SetInt("gafaactual", 0);
					sError = frases[idioma][5];
				}
				else
				{
					PlayerPrefs.SetInt("gafaactual", 3);
				}
				break;
			}
			case 12:
			{
				// sombreactual holds the worn hat: 2 is item 12, 1 is item 13, 3 is item 14, and 0
				// means none. It toggles the same way as gafaactual.
				if (PlayerPrefs.GetInt("sombreactual") == 2)
				{
					PlayerPrefs.SetInt("sombreactual", 0);
					sError = frases[idioma][5];
				}
				else
				{
					PlayerPrefs.SetInt("sombreactual", 2);
				}
				break;
			}
			case 13:
			{
				if (PlayerPrefs.GetInt("sombreactual") == 1)
				{
					PlayerPrefs.SetInt("sombreactual", 0);
					sError = frases[idioma][5];
				}
				else
				{
					PlayerPrefs.SetInt("sombreactual", 1);
				}
				break;
			}
			case 14:
			{
				if (PlayerPrefs.GetInt("sombreactual") == 3)
				{
					PlayerPrefs.SetInt("sombreactual", 0);
					sError = frases[idioma][5];
				}
				else
				{
					PlayerPrefs.SetInt("sombreactual", 3);
				}
				break;
			}
			case 3:
			{
				if (PlayerPrefs.GetInt("rascador") == 1)
				{
					PlayerPrefs.SetInt("rascador", 0);
					Mispuntos += precios[item];
					PlayerPrefs.SetInt("puntos", Mispuntos);
				}
				break;
			}
			case 4:
			{
				// Setting a skin only rewrites piel, using the same 0-to-2 or 3-to-5 range that
				// Compra keeps. No points or ownership bits change.
				PlayerPrefs.SetInt("piel", 1 + skinOffset);
				sError = productos[idioma][item];
				break;
			}
			case 5:
			{
				PlayerPrefs.SetInt("piel", 2 + skinOffset);
				sError = productos[idioma][item];
				break;
			}
			case 6:
			{
				PlayerPrefs.SetInt("piel", 0 + skinOffset);
				sError = productos[idioma][item];
				break;
			}
		}
	}

	public virtual void Main()
	{
	}
}
