// Test helper: every test starts from an empty scene and empty PlayerPrefs, one test at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Escena : IDisposable
{
	protected Escena()
	{
		Engine.PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		Engine.Reset();
		Engine.ScreenWidth = 480; Engine.ScreenHeight = 800; Engine.ScreenDpi = 160;
	}

	public void Dispose()
	{
		Engine.Reset();
		File.Delete(Engine.PrefsFile);
	}

	/// <summary>Loads one of the example's scenes and runs its first frame.</summary>
	protected static void Carga(string escena)
	{
		Escenas.Registra();
		Engine.Load(escena);
		Engine.Frame();
	}

	/// <summary>Runs frames until the code loads the scene, for at most the given time.</summary>
	protected static void CorreHasta(string escena, float segundos)
	{
		for (float t = 0; t < segundos && Application.loadedLevelName != escena; t += Time.deltaTime) Engine.Frame();
	}

	/// <summary>An inactive object: the test sets its scripts' fields, then activates it as a scene load does.</summary>
	protected static GameObject Objeto(string nombre, Vector3 posicion)
	{
		var o = new GameObject(nombre);
		o.SetActive(false);
		o.transform.position = posicion;
		return o;
	}

	/// <summary>A main camera at the origin looking along z.</summary>
	protected static Camera Camara()
	{
		var o = new GameObject("Main Camera") { tag = "MainCamera" };
		return o.AddComponent<Camera>();
	}
}
