/*
 * Removes its own object when its particle system stops or one second after Start, whichever comes
 * first.
 */
using UnityEngine;

[System.Serializable]
public class AutoDestroy : MonoBehaviour 
{
	public ParticleSystem tmpPtclObj;
	float tiempo;
	
	 void Awake() 
	{
        // Fetched in Awake so it is set before Update reads it.
        tmpPtclObj = (ParticleSystem)gameObject.GetComponent(typeof(ParticleSystem));
    }
	
	
	// Use this for initialization
	void Start () 
	{
		tiempo = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if(Time.time-tiempo>1) Destroy(this.gameObject);		
        if(tmpPtclObj.isStopped)
            Destroy(this.gameObject);
	}
}
