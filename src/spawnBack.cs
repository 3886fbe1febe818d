using UnityEngine;

public class spawnBack : MonoBehaviour {
	
	public GameObject Enemy;
	
	private float Timer;
	public RaycastHit hit;
	public RaycastHit hitTop;

	public float heightAboveGround;
	public float heightTop;

	public float minSpeed = 20;
	public float maxSpeed = 200;

	public float minSpawnTime = 0.5f; // minimum time between spawns
	public float maxSpawnTime = 3; // maximum time between spawns
	public int destroyAfter = 30; // destroy objects after n seconds
	
	void Awake(){
		// Unlike spawn, the first enemy comes after a fixed one second, and the clone spawns
		// exactly at this position.
		Timer = Time.time + 1.0f; // first spawn after one second
	}
	
	// Use this for initialization
	void Start () {		
		
	}
	
	// Update is called once per frame
	void Update () {
		GameObject clone = null;

		if (Timer < Time.time) { // check if it's time to spawn
			// spawning the game object on this game object position
			clone = (GameObject)Instantiate(Enemy.gameObject, transform.position, transform.rotation);		
			
			// find free height above the spawn point
			if (Physics.Raycast(transform.position, Vector3.up, out hitTop, Mathf.Infinity)) {
				heightTop = hitTop.distance;
            } else {
				heightTop = -1;
			}

			// find height of the cloned spawned object about the terrain
			if (Physics.Raycast(clone.transform.position, Vector3.down, out hit, Mathf.Infinity)) {
				heightAboveGround = hit.distance;
			} else {
				heightAboveGround = -1;
			} 
			
			// if there is no terrain below or above
            if  (heightAboveGround == -1 && heightTop == -1) {
				// move it above it's spawn position
                Vector3 temp = clone.transform.position;
				temp.y += 10;
				clone.transform.position = temp;                
			}	

			
			// apply a random push to make the game object move			
			clone.transform.constantForce.relativeForce = new Vector3(Random.Range(minSpeed, maxSpeed),0,0);

			// set the Timer var random using the min and max seconds and add the current game time making it a timed alarm that will spawn again when the time is up.	
			Timer = Time.time + Random.Range(minSpawnTime, maxSpawnTime); 
		
			// destroy this after a while
			Destroy(clone.gameObject, destroyAfter);
		}
		
	}
}
