/*
 * Drives a cat through Animator bool flags. A posture change first clears every flag with
 * LimpiaPosturas and then sets one. Update either steers the Gato transform toward endPoint while
 * Trota or Anda is set, or, once the cat has rested long enough, seats it and later picks a new
 * target object at random and starts a trot. Collisions clear postures, and one with "Gatito" may
 * send the cat toward "Pelota". The static flags GatoEnCasa.Nivel.durmiendo and
 * manotocagato.TocaGato come from outside and switch between sleeping, idling and following.
 */
using UnityEngine;

[System.Serializable]
public class Gatito2Control : MonoBehaviour {
	
	private Vector3 Direction;
	
	public Transform Gato;
	private Vector3 endPoint;
	
	public Animator animator;
	
	/// <summary>
	/// Walk and run state hashes, compared with the current state so the cat turns and moves only
	/// while one of those clips plays.
	/// </summary>
	private int Anda = Animator.StringToHash("BaseLayer.A_walk");
	private int Corre = Animator.StringToHash("BaseLayer.A_run");
	
	private Vector3 startPoint;
	
	public float seSientaDespuesDe = 8f;
	private float TiempoReposo;
	private int TCorriendo;
	private int TSentado;
	private float TLibre;
	public float TLibreLimit;
	
	public void Start () {
		
		Anda = Animator.StringToHash("BaseLayer.A_walk");
		Corre = Animator.StringToHash("BaseLayer.A_run");
		
		endPoint = new Vector3(0, 0, 0);
		
		// Its y becomes the height of every target picked later.
		startPoint = Gato.position;
	}
	
	
	public void OnCollisionEnter (Collision hit){
	
		// TLibre is set to now+3, so collisions are ignored until TLibreLimit seconds after that.
		// For example, set at t=10 with a limit of 2, they are ignored until t=15, when TLibre
		// resets to 0.
		if(TLibre > 0)
			if(Time.time - TLibre >= TLibreLimit)
				TLibre = 0;
			else
				return;
		
		if(manotocagato.TocaGato)
			if(hit.gameObject.name=="Gatito")
			{
				LimpiaPosturas();
			}
	
		if(hit.gameObject.name=="Gatito")
		if(Random.Range(1, 1000)>500)
		{
			endPoint = GameObject.Find("Pelota").transform.position;
			endPoint.y = startPoint.y;
			
			LimpiaPosturas();
			
			animator.SetBool("Trota", true);
		}
		
		if(hit.gameObject.tag=="Limites")
		{
			LimpiaPosturas();
			
			Debug.Log(hit.gameObject.tag);
		}
		
	}
	
	
	public void OnCollisionStay (Collision hit){
	
		if(TLibre > 0)
			if(Time.time - TLibre >= TLibreLimit)
				TLibre = 0;
			else
				return;
		
		if(hit.gameObject.tag=="Limites")
		{
			Debug.Log(hit.gameObject.tag);
			
			LimpiaPosturas();
		}
		
		
		// Staying in contact with these objects clears postures every frame, which stops any walk
		// or trot.
		if(hit.gameObject.name=="mesita")
		{
			LimpiaPosturas();
		}
		
		if(hit.gameObject.name=="sofa")
		{
			LimpiaPosturas();
		}
		
		if(hit.gameObject.name=="Alfombra")
		{
			LimpiaPosturas();
		}
		
	}
	
	
	
	public void Update () {
	
		// The GetBool check sets Duerme once instead of clearing it every frame.
		if( GatoEnCasa.Nivel.durmiendo == 1)
		
			if(!animator.GetBool("Duerme"))
			{
				LimpiaPosturas();
			
				animator.SetBool("Duerme", true);
			}
	
		if( GatoEnCasa.Nivel.durmiendo == 0) {
		
			
		if(animator.GetBool("Duerme"))
			LimpiaPosturas();
		
		if(animator.GetBool("Trota") == true || animator.GetBool("Anda"))
		{ 
			// Marks the last moving frame; the seat timer counts from here.
			TiempoReposo = Time.time;
			
			// TCorriendo is refreshed on every idle frame, so this stops any move lasting over 12
			// s.
			if (Time.time - TCorriendo > 12)
				LimpiaPosturas();
			
			
			endPoint.y = 0.001f;
			
			Vector3 Direccion;
			
			//Direccion
			Direccion = endPoint - Gato.position;
			
			//Velocidad rotacion
			int rotationSpeed = 150;
			
			if(animator.GetBool("Trota") == true)
				rotationSpeed = 210;
			
				
				
			//Velocidad camina
			float walkspeed = 0.3f;
			
			if (animator.GetBool("Trota"))
			walkspeed = 0.7f;
			
			
				if( GatoEnCasa.Nivel.durmiendo == 1)
				{
					if(!animator.GetBool("Duerme"))
					{
						LimpiaPosturas();
					
						animator.SetBool("Duerme", true);
					}
				}
				else
				{
					//Gira a donde va a ir
					Direction = Vector3.RotateTowards(Gato.forward, Direccion, rotationSpeed * Mathf.Deg2Rad * Time.deltaTime, 0.0f);
					Direction = Direction.normalized;
					
					// Rotation and movement apply only while layer 0 is in the walk or run state.
					if ((animator.GetCurrentAnimatorStateInfo(0).nameHash == Corre) || (animator.GetCurrentAnimatorStateInfo(0).nameHash == Anda))
						Gato.rotation = Quaternion.LookRotation(Direction);
					
					
					Quaternion rotacion = Gato.rotation;
					rotacion.x = 0;
					Gato.rotation = rotacion;
					
					Vector3 posicion = Gato.position;
					posicion.y = 0.001f;
					Gato.position = posicion;
					
					if ((animator.GetCurrentAnimatorStateInfo(0).nameHash == Corre) || (animator.GetCurrentAnimatorStateInfo(0).nameHash == Anda))
						Gato.position = Vector3.MoveTowards(Gato.position, endPoint+Direction, walkspeed * Time.deltaTime);
					
				}
			
        }
		else
		{
			
			TCorriendo = (int)Time.time;
			
			// With the default of 8, a cat that last moved at t=20 sits after t=28.
			if (Time.time-seSientaDespuesDe > TiempoReposo)
			{
			
				if(!animator.GetBool("Sentado"))
					if(!animator.GetBool("Anda") || !animator.GetBool("Trota"))
							if(!manotocagato.TocaGato)
							{
								LimpiaPosturas();
							
								TSentado = (int)Time.time;
							
								animator.SetBool("Sentado", true);
							}

      			if(animator.GetBool("Cae") || animator.GetBool("DePie"))
					{
					LimpiaPosturas();
					
					animator.SetBool("Sentado", true);
									
					TSentado = (int)Time.time;
					}
			
			}
			
			// After more than 5 s seated, each frame has a 19-in-999 chance of choosing a new
			// target.
			if(animator.GetBool("Sentado"))
			if (TSentado > 0) 
			if (Time.time-TSentado > 5)
			if(Random.Range(1, 1000)>980)
			{
			
			//Elige un punto
			
			LimpiaPosturas();
				
				// Starts the window in which collision handlers return early.
				TLibre = Time.time+3;
				
				// Integer range 1–9, so four of nine draws target "Gatito".
				if(Random.Range(1, 10)>5)
				{					
					endPoint = GameObject.Find("Gatito").transform.position;
					endPoint.y = startPoint.y;
			
				}	
				else
				{
					if(GameObject.Find("Pelotas"))
					if(transform.position.x>0)
					if(transform.position.x < 3)
					if(Random.Range(0, 5)>1)
					{
					Debug.Log("Pos gato = "+Gato.position);
					
					endPoint = GameObject.Find("Pelotas").transform.position;
			
					endPoint.y = startPoint.y;
					
					}
				
					// For x between -5 and 0, "Tree 4" wins 2 in 6 draws and "Drone" otherwise.
					// For x of 0 or more, only x above 6 picks "SpinningTop". At x of -5 or less
					// the old endPoint stays.
					if(transform.position.x > -5)
					if(transform.position.x < 0)
					if(Random.Range(0, 6)>3)
					{
						endPoint = GameObject.Find("Tree 4").transform.position;
				
						endPoint.y = startPoint.y;
					}
					else
					{
						endPoint = GameObject.Find("Drone").transform.position;
				
						endPoint.y = startPoint.y;
					}
					else
					if(transform.position.x > 6)
					{
						endPoint = GameObject.Find("SpinningTop").transform.position;
				
						endPoint.y = startPoint.y;
					}
				}
			
			animator.SetBool("Trota", true);
			
			// Zero blocks another pick until the cat sits again.
			TSentado = 0;

			}
			
			else
			if (manotocagato.TocaGato)
			{
			   endPoint = GameObject.Find("Gatito").transform.position;
			
			   endPoint.y = startPoint.y;
			   
			   TLibre = Time.time+3;

			}
		}
		
		
		}}
	
	
	/// <summary>
	/// Clears all 13 posture flags, so callers that set one flag afterwards leave exactly that
	/// posture active.
	/// </summary>
	public void LimpiaPosturas() {
	
		
		animator.SetBool("Anda",false);
      	animator.SetBool("Sentado",false);
      	animator.SetBool("Cae",false);
      	animator.SetBool("Juega",false);
      	animator.SetBool("Trota",false);
      	animator.SetBool("Come",false);
      	animator.SetBool("DePie",false);
      	animator.SetBool("LLora",false);
     	animator.SetBool("Duerme",false);
     	animator.SetBool("Punch",false);
      	animator.SetBool("Suplica",false);
      	animator.SetBool("Trepa",false);
		animator.SetBool("Panza",false);
	
	}
}
