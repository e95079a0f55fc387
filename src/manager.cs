/*
 * The spiders' game manager: SpiderMuerto adds what a spider reports to the saved points.
 */
using UnityEngine;

public class manager : MonoBehaviour {

	public void SpiderMuerto(int puntos) {
		PlayerPrefs.SetInt("puntos", PlayerPrefs.GetInt("puntos") + puntos);
	}
}
