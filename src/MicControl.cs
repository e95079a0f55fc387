/*
 * Listens to the microphone. loudness is the average level of the latest samples times
 * sensitivity; other scripts read it to react to the player's voice.
 */
using UnityEngine;

public class MicControl : MonoBehaviour {

	[System.NonSerialized]
	public static float loudness;
	public float sensitivity = 100f;
	private AudioClip grabacion;
	private float[] muestras = new float[256];

	void Start () {
		grabacion = Microphone.Start(null, true, 1, 44100);
	}

	void Update () {
		loudness = NivelMedio() * sensitivity;
	}

	float NivelMedio () {
		if (grabacion == null)
			return 0;
		grabacion.GetData(muestras, Microphone.GetPosition(null) - muestras.Length);
		float suma = 0;
		foreach (float m in muestras)
			suma += Mathf.Abs(m);
		return suma / muestras.Length;
	}
}
