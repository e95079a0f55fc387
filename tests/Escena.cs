// Test helper: every test starts from an empty scene and empty PlayerPrefs, one test at a time.
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Escena : IDisposable
{
	protected Escena()
	{
		NuevoPrograma();
		Engine.PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		Engine.Reset();
		// The game's addresses lead to this machine: to the server stand-in where a test starts one, else to a closed port.
		System.Net.Http.HttpClient.DefaultProxy = new System.Net.WebProxy("http://127.0.0.1:1");
		UnityEngine.Random.InitState(1);
		Engine.ScreenWidth = 480; Engine.ScreenHeight = 800; Engine.ScreenDpi = 160;
	}

	public void Dispose()
	{
		var errores = Engine.Logs.Where(l => l.StartsWith("Error")).ToList();
		Engine.Reset();
		File.Delete(Engine.PrefsFile);
		// No script raised an error (the stand-in logs what Unity would print to its console).
		Assert.Empty(errores);
	}

	static List<KeyValuePair<FieldInfo, object>> estaticos;
	static readonly MethodInfo copia = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

	/// <summary>A copy of the scripts' own objects (such as GatoEnCasa.Nivel), so that a test can't change the start values.</summary>
	static object Copia(object v)
	{
		return v != null && v.GetType().Assembly == typeof(GatoEnCasa).Assembly ? copia.Invoke(v, null) : v;
	}

	/// <summary>The scripts' static fields as a new start of the program has them: kept from before the first test, put back before each.</summary>
	static void NuevoPrograma()
	{
		if (estaticos == null)
		{
			estaticos = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type t in typeof(GatoEnCasa).Assembly.GetTypes())
			{
				if (t.ContainsGenericParameters || t.Name.StartsWith("<")) continue;
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) estaticos.Add(new KeyValuePair<FieldInfo, object>(f, Copia(f.GetValue(null))));
			}
		}
		foreach (var e in estaticos) e.Key.SetValue(null, Copia(e.Value));
	}

	/// <summary>Loads one of the example's scenes and runs its first frame.</summary>
	protected static void Carga(string escena)
	{
		Escenas.Registra();
		Juegos.Registra();
		Engine.Load(escena);
		Engine.Frame();
	}

	/// <summary>Runs frames until the code loads the scene, for at most the given time.</summary>
	protected static void CorreHasta(string escena, float segundos)
	{
		for (float t = 0; t < segundos && Application.loadedLevelName != escena; t += Time.deltaTime) Engine.Frame();
	}

	protected static GatoEnCasa Gato() { return GameObject.Find("Gatito").GetComponent<GatoEnCasa>(); }
	protected static Animator Anim(string nombre = "Gatito") { return GameObject.Find(nombre).GetComponent<Animator>(); }
	/// <summary>The distance on the floor, leaving heights aside.</summary>
	protected static float Distancia(Vector3 a, Vector3 b) { a.y = b.y = 0; return Vector3.Distance(a, b); }

	/// <summary>A tap on the screen point where the main camera sees the world point: a press for one frame.</summary>
	protected static void Toca(Vector3 punto)
	{
		Vector2 p = Pantalla(punto);
		Pulsa(p.x, p.y);
	}

	/// <summary>A press on the screen point (pixels, y up) for one frame.</summary>
	public static void Pulsa(float x, float y)
	{
		Engine.PressMouse(x, y);
		Engine.Frame();
		Engine.ReleaseMouse();
	}

	/// <summary>A press on the middle of the object's GUITexture, for one frame.</summary>
	protected static void PulsaTextura(string objeto)
	{
		Rect r = GameObject.Find(objeto).GetComponent<GUITexture>().GetScreenRect();
		Pulsa(r.x + r.width / 2, r.y + r.height / 2);
	}

	/// <summary>The screen point (pixels, y up) where the main camera sees the world point.</summary>
	protected static Vector2 Pantalla(Vector3 punto)
	{
		Camera cam = Camera.main;
		Vector3 local = Quaternion.Inverse(cam.transform.rotation) * (punto - cam.transform.position);
		float tan = (float)Math.Tan(cam.fieldOfView * Mathf.Deg2Rad / 2);
		return new Vector2((local.x / (local.z * tan * Screen.width / Screen.height) + 1) / 2 * Screen.width, (local.y / (local.z * tan) + 1) / 2 * Screen.height);
	}
}
