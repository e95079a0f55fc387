using UnityEngine;

[System.Serializable]
public class luzcalabaza : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		GetComponent<Light>().intensity = UnityEngine.Random.Range(0.1f, 0.8f);
	}
}
