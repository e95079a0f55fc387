// Stand-in for the reward-video script (an outside ad service, not rebuilt): it shows no video,
// then loads the scene the video leads to, as interfaceGato leaves that change to it.
using UnityEngine;

public class PlayV4VCAdButton : MonoBehaviour {
	public void MuestraVideoACalle() { Debug.Log("Video: none shown"); Application.LoadLevel("enlacalle"); }
	public void MuestraVideoFW() { Debug.Log("Video: none shown"); Application.LoadLevel("fireworks"); }
}
