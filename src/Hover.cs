/*
 * Steers a hovering craft by probing the terrain every 0.04 seconds and tilting around z away from
 * obstacles tagged Planina, Neprijatelj or CheckPoint. Each frame it may also drop a single Paket
 * copy. The craft destroys itself once it leaves the y range −15 to 65, or when a trigger hits it.
 */
using UnityEngine;

public class Hover : MonoBehaviour {

	public  GameObject Paket;
	public GameObject clone;
	public float distance = 3;	
	public RaycastHit hit;
	public RaycastHit hitFront;
	public  GameObject explosion;

	public  float heightAboveGround;
	public float heightFront;
	private bool izbacioPaket;
	private int vremeIzbacivanja;
	/// <summary>
	/// Despite its name, this times the probes rather than shots; timeBetweenShots is not read
	/// here.
	/// </summary>
	public float timeSinceLastShot;
	public float timeBetweenShots = 1;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		timeSinceLastShot += Time.deltaTime;
   		if(timeSinceLastShot >= 0.04f)
   		{
      		TestPosition();
      		timeSinceLastShot = 0;
   		}
		
		// Range(0,5000) returns integers 0 to 4999, so only 6 to 9 pass the test below: a 4 in
		// 5000 chance per frame. izbacioPaket then blocks any further drop.
		vremeIzbacivanja = Random.Range(0,5000);
		
		if(!izbacioPaket && vremeIzbacivanja > 5 && vremeIzbacivanja < 10)
		{
			izbacioPaket = true;
			clone = (GameObject) Instantiate(Paket.gameObject, transform.position, transform.rotation);
			Destroy(clone, 12);
		}
		
		float y = transform.position.y;
		 if (y >= 65)  //your max range
             Destroy(gameObject);
 
         if (y < -15)  //your min range
             Destroy(gameObject);
		
	}
	
	public void OnTriggerEnter(Collider info){
		if(info.tag == "Planina") 
			 Destroy(gameObject);
		
		if(info.tag == "Neprijatelj")
		{
			GameObject exp= (GameObject)Instantiate(explosion, transform.position, Quaternion.identity );
			Destroy (exp, 0.4f);
			Destroy(gameObject);
		}
		
	}
	
	public void TestPosition(){
	
		// Probes along local right. With distance 3 and a hit at 1.5, it turns by 0.05 + 2/1.5 ≈
		// 1.38°. At 8 it turns by −0.05 − 0.25 = −0.3°. Between 3 and 6 it holds its heading.
		if (Physics.Raycast(transform.position,transform.TransformDirection(Vector3.right),out hit)) 
		{
			heightAboveGround=hit.distance;
	
			if(hit.collider.tag =="Planina" || hit.collider.tag =="Neprijatelj" || hit.collider.tag =="CheckPoint")
			{
				if (heightAboveGround<distance) 
   					transform.Rotate(0,0,.05f + 2/heightAboveGround);
				else
					transform.Rotate(0,0,0);

				if (heightAboveGround>distance*2) 
					transform.Rotate(0,0,-.05f - 2/heightAboveGround);
				}
		
		}
		else
   			transform.Rotate(0,0,-20*Time.deltaTime);
			
	
		// The second probe slants forward and down by (2,−1,0), and its turn-up threshold is
		// doubled to distance*2.
		if (Physics.Raycast(transform.position,transform.TransformDirection(new Vector3(2,-1,0)),out hitFront)) 
		{
			heightFront=hitFront.distance;
	
			if(hitFront.collider.tag =="Planina" || hitFront.collider.tag =="Neprijatelj" || hitFront.collider.tag =="CheckPoint")
			{
				if (heightFront<distance*2) 
   					transform.Rotate(0,0,.05f + 2/heightFront);
				else
					transform.Rotate(0,0,0);

				if (heightFront>distance*2) 
					transform.Rotate(0,0,-.05f - 2/heightFront);
				}
		
		}
		else
   			transform.Rotate(0,0,-20*Time.deltaTime);
			
	}
}
