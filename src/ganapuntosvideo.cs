/*
 * Plays a rewarded video ad when its button is pressed. Only when the viewer watches to the end
 * does it store a reward under PuntosGanados, play a sound and show a notice, which Update hides
 * five seconds later.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ganapuntosvideo : MonoBehaviour {

	public string zoneID;
	public AudioClip Cash;
	public GameObject InfoPuntos;
	float Tmsg;
	public int rewardCoinAmount = 95;
	// Use this for initialization
	void Start () {
		InfoPuntos.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(Tmsg>0f && Time.time-Tmsg>5f)
		{
			Tmsg=0f;
			InfoPuntos.SetActive(false);
		}
	}

	public void PerformButtonPressLogic()
	{
		Debug.Log("Boton pulsado");
		ShowOptions options= new ShowOptions();
		options.resultCallback= RewardUserAndUpdateCooldownTime;
		// The ad is shown only if Unity Ads reports its zone ready; otherwise the press does nothing.
		if(Advertisement.IsReady(zoneID))
			Advertisement.Show(zoneID, options);
	}

	void RewardUserAndUpdateCooldownTime(ShowResult result)
	{
		if(result==ShowResult.Finished)
		{
			Debug.Log("Granting the user a reward...");
			PlayerPrefs.SetInt("PuntosGanados", rewardCoinAmount);
			PlayerPrefs.Save();
			InfoPuntos.SetActive(true);
			GetComponent<AudioSource>().PlayOneShot(Cash);
			Tmsg=Time.time;
			Debug.Log(string.Format("User was rewarded. Next rewarded ad is available in {0} seconds.", rewardCoinAmount));
		}
	}
}
