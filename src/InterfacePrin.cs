/*
 * The aquarium's interface. While a press on the tank hits it, Destino is the point the fish swim
 * to; otherwise it is Vector3.zero. LimpiaTapa cleans the front glass a little, fading its dirt.
 */
using UnityEngine;

public class InterfacePrin : MonoBehaviour {

	[System.NonSerialized]
	public static Vector3 Destino = Vector3.zero;
	private RaycastHit hitInfo;

	void Update () {
		Destino = Vector3.zero;
		if (Input.GetMouseButton(0)) {
			Ray Rayo = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(Rayo, out hitInfo, 50) && hitInfo.transform.name == "TapaFrontal")
				Destino = hitInfo.point;
		}
	}

	public void LimpiaTapa() {
		Material suciedad = GameObject.Find("TapaFrontal").GetComponent<Renderer>().material;
		Color c = suciedad.color;
		c.a = Mathf.Max(0f, c.a - 0.01f);
		suciedad.color = c;
	}
}
