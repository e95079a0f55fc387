// Stand-in for the banner and full-screen ad script (an outside ad service, not rebuilt):
// it only logs what would be shown or hidden.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public void OcultaTodos() { Debug.Log("Ads: all hidden"); }
	public void MuestraBanner() { Debug.Log("Ads: banner shown"); }
	public void MuestraCompleto() { Debug.Log("Ads: full-screen ad shown"); }
}
