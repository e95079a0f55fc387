// Stand-in for the leaderboard script (an outside sign-in and score service, not rebuilt):
// it logs the score it would post.
using UnityEngine;

public class MainGui : MonoBehaviour {
	public void SubePuntosMemory(int puntos) { Debug.Log("Leaderboard: memory score " + puntos + " would be posted"); }
}
