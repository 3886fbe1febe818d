/*
 * Flies a missile along its local z axis at a speed set by the loaded level index. It plays a
 * sound on any trigger contact. Then it removes the parent of a Top collider, explodes on Planina,
 * or otherwise destroys itself after 0.9 seconds.
 */
using UnityEngine;
 
 public class MoverMissile : MonoBehaviour {
 
	public GameObject target;
  	public int Speed = 6;
  	public int SpeedMax = 9;
	public float SpeedMult = 0.1f;
  	public Vector3 Noise = new Vector3(20.0f, 20.0f, 20.0f);
	public bool nasaRaketa;
	public GameObject explosion;
	public AudioClip crashSound;
	private float timeCount;
	public float LifeTime = 5.0f;
		

 
   void Start () {
       //Destroy the bullet after 5 seconds so it is not cluttering out scene.
		
		timeCount = Time.time;
       
	   // LifeTime removes the missile even if it hits nothing.
	   Destroy(gameObject, LifeTime);
	}
	
	
	void Update () {
			// Speed and SpeedMax are reassigned every frame from this index, so the tripling below
			// never compounds across frames for levels 1 to 12.
			switch(Application.loadedLevel){
			
				case 3:
				Speed = 6;
				SpeedMax = 11;
				break;
				
				case 4:
				Speed = 7;
				SpeedMax = 12;
				break;
				
				case 5:
				Speed = 8;
				SpeedMax = 13;
				break;
				
				case 6:
				Speed = 8;
				SpeedMax = 14;
				break;
				
				case 7:
				Speed = 8;
				SpeedMax = 14;
				break;
				
				case 8:
				Speed = 8;
				SpeedMax = 14;
				break;
				
				case 9:
				Speed = 9;
				SpeedMax = 16;
				break;
				
				case 10:
				Speed = 10;
				SpeedMax = 17;
				break;
				
				case 11:
				Speed = 11;
				SpeedMax = 18;
				break;
				
				case 12:
				Speed = 12;
				SpeedMax = 18;
				break;
				
				case 1:
				Speed = 4;
				SpeedMax = 9;
				break;
				
				case 2:
				Speed = 5;
				SpeedMax = 10;
				break;
			}
			
			// On level 4, for example, Speed 7 becomes 21, and SpeedMax is set from the new Speed
			// to 63.
			if(nasaRaketa)
			{
				Speed = Speed * 3;
				SpeedMax = Speed * 3;
			}
		 
			if(Speed < SpeedMax)
				 Speed = (int)(Speed + SpeedMult);
     
			transform.Translate(0, 0, Speed * Time.deltaTime);
   }
 
   public void OnTriggerEnter(Collider info){
 
		audio.PlayOneShot(crashSound);
	
      // In this branch only the turret's parent object is removed, and the missile keeps flying.
      if (info.tag == "Top") {
          Destroy(info.transform.parent.gameObject); }
		 
		else if(info.tag=="Planina")
		{
			GameObject exp= (GameObject)Instantiate(explosion, transform.position, Quaternion.identity );
			Destroy (exp, 0.7f);
			Destroy(gameObject,1);
			Debug.Log(info.tag);
		}
		else Destroy(gameObject,0.9f);
   }
}
