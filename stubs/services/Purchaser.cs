// Stand-in for the in-app purchase script (an outside billing service, not rebuilt):
// every purchase answers unpaid; it logs and grants nothing.
using UnityEngine;

public class Purchaser : MonoBehaviour {
	void SinPagar(string producto) { Debug.Log("Purchase " + producto + ": not paid"); }
	public void CompraPx() { SinPagar("Px 50000"); }
	public void CompraPx100000() { SinPagar("Px 100000"); }
	public void CompraPremium() { SinPagar("no ads"); }
	public void CompraDesbloq() { SinPagar("unlock all"); }
	public void CompraJardin() { SinPagar("garden"); }
	public void CompraHabita() { SinPagar("playroom"); }
}
