/*
 * Sends a projectile back by reversing only its horizontal velocity.
 */
using UnityEngine;

public class volleyScript : MonoBehaviour {

	public void deflect() {
		Rigidbody body = GetComponent<Rigidbody>();
		body.velocity = new Vector2(-body.velocity.x, body.velocity.y);
	}
}
