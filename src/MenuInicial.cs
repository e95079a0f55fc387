/*
 * The start menu. Mensaje is the text botonplay shows when the chosen kitty is locked.
 */
using UnityEngine;

public class MenuInicial : MonoBehaviour {

	[System.NonSerialized]
	public static string Mensaje = "This kitty is locked\nGet it in the store";
}
