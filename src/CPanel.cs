/*
 * A panel of the menus: Muestra shows or hides the panel's own object.
 */
using UnityEngine;

public class CPanel : MonoBehaviour {

	public void Muestra(bool mostrar) {
		gameObject.SetActive(mostrar);
	}
}
