/*
 * Destroys its own object once its particle system is no longer alive.
 */
using UnityEngine;

public class particleScript : MonoBehaviour
{
	ParticleSystem ps;

	void Start ()
	{
		ps = GetComponent<ParticleSystem> ();
	}
	void Update ()
	{
		if (ps) {
			if (!ps.IsAlive ()) {
				Destroy (gameObject);
			}
		}
	}
}
