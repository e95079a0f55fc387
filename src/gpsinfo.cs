/*
 * Drives the cat from the phone's accelerometer. The vertical tilt pitches the model, and any
 * reading over a small threshold counts as a shake that sets a running speed for the animator.
 * Speed decays when shaking stops, and five seconds without a shake seat the cat.
 */
using UnityEngine;
using UnityEngine.UI;

public class gpsinfo : MonoBehaviour {
	float lat;
	float lon;
	float vel;
	double tiempo;
	
	public Animator anim;
	public GameObject Gato;
	public Text Info;
	public Text txtime;
	float tpoll;

	float treset;
	public Slider veloci;
	float value;
	Vector3 reverso = Vector3.zero;
	Vector3 AccelAnt = Vector3.zero;
	
	float tgini=0;
	bool MiraFrente;
	void leeAccel()
	{
		float difr = Input.acceleration.y - AccelAnt.y;
		if(Mathf.Abs(difr)>0.2f)
		{
		}
	}


	void Start () {
	
		Screen.sleepTimeout=60;

		Screen.autorotateToLandscapeLeft=false;
		Screen.autorotateToLandscapeRight=false;

		AccelAnt = Input.acceleration;
		tpoll=Time.time;
		treset=Time.time;
		reverso= Vector3.zero;
	}
	
	public void leevelpaborrar()
	{
		value=veloci.value;
	} 
	
	// Update is called once per frame
	void Update () {
		Vector3 rot=Gato.transform.localEulerAngles;
		// Tilt y maps to 0 through -90 degrees: y of -0.5 gives -45, pitching the cat 45 degrees
		// on x; positive y is clamped to zero.
		float ang= Input.acceleration.y*90f;
		if(ang>0f)
			ang=0f;
		if(ang<-90f)
			ang=-90f;
		rot.x=-ang;
		Gato.transform.localEulerAngles = rot;


		// Acel is the squared length of the acceleration divided by 9.807 squared, and it is
		// printed to txtime.
		float Acel=Input.acceleration.x*Input.acceleration.x+Input.acceleration.y*Input.acceleration.y+Input.acceleration.z*Input.acceleration.z;
		Acel/=9.807f*9.807f;
		txtime.text = Acel.ToString();
	

		if(Acel>0.015f)
		{
			// Speed comes from the time since the previous shake: 0.5 seconds between shakes gives
			// 10, capped at 15. After a reset tgini is 0, so the divisor is the whole time since
			// launch.
			vel=(5f)/(Time.time-tgini);
			if(vel>15f) vel=15f;
			MiraFrente=true;
			treset=Time.time;
			tgini=Time.time;
		}
		else
		{
			vel-=Time.deltaTime*3f;;
			if(vel<0f)
			{
				vel=0f;
				MiraFrente=false;
				tgini=0f;
			}
		}
		
		if(Input.GetKeyDown(KeyCode.Escape))
			tpoll = 0f;

		if(Time.time-treset>5f)
		{
			vel=0f;
			treset=Time.time;
			anim.SetBool("Sentado", true);
			MiraFrente=false;
			tgini=0;
		}
		Info.text = Mathf.FloorToInt( vel ).ToString();
		if(MiraFrente)
		{
			anim.SetBool("Sentado",false);
			// Velo is speed over four, capped at 3; when the cat is not facing forward, Velo eases
			// towards zero instead.
			float an=vel/4f;
			if(an>3f) an=3f;
			anim.SetFloat("Velo", an);
		}
		else
			anim.SetFloat("Velo", Mathf.Lerp(anim.GetFloat("Velo"), 0f, Time.deltaTime*1.2f));
	}

	float GeoDistancia(float lat1,float lat2,float lon1,float lon2)
	{
		// Haversine distance in kilometres; any zero coordinate, or a result over 10 km, returns
		// 0.
		if(lat1==0 || lat2==0 || lon1==0 || lon2==0) return 0;
		float R=6378.1f; //radio de La Tierra en km
		float dLat=Mathf.Deg2Rad*(lat2-lat1);
		float dLon=Mathf.Deg2Rad*(lon2-lon1);
		float a=Mathf.Sin(dLat/2)*Mathf.Sin(dLat/2)+Mathf.Cos(Mathf.Deg2Rad*lat1)*Mathf.Cos(Mathf.Deg2Rad*lat2)*Mathf.Sin(dLon/2)*Mathf.Sin(dLon/2);
		float c=2*Mathf.Atan2(Mathf.Sqrt(a),Mathf.Sqrt(1-a));
		float d=R*c;
		if(d>10f) return 0;
		return d;
	}
}
