using UnityEngine;

/// <summary>
/// Destroys its own object after a fixed on-screen lifetime.
/// </summary>
public class laserScript : MonoBehaviour {

	private float lifetime = 0.6f; // aka how long the laser beam stays on the screen :v
	
	void Start () {
		
	}
	
	void Update () {
		// Uses scaled frame time, so slow motion keeps the beam on screen longer in real time.
		lifetime -= Time.deltaTime;
		if(lifetime <=0)
		{
			Destroy(gameObject);
		}
	}
}
