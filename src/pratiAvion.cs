using UnityEngine;

public class pratiAvion : MonoBehaviour {
	 // Konfiguracioni podaci
	
	public GameObject player;
	public Vector3 offset;
	public float smoothTime = 0.3f;

	// Use this for initialization
	void Start () {		
	}

	
	/// <summary>
	/// Runs in LateUpdate so it follows the player after it has moved this frame. The position is
	/// set directly with a fixed offset, and smoothTime is not read.
	/// </summary>
	void LateUpdate() {
		transform.position = player.transform.position + offset;
	}
}
