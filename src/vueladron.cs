/*
 * The garden drone. ReiniciaPos puts it back where the scene placed it.
 */
using UnityEngine;

public class vueladron : MonoBehaviour {
	private Vector3 PosIni;

	void Start () {
		PosIni = transform.position;
	}

	public void ReiniciaPos () {
		transform.position = PosIni;
	}
}
