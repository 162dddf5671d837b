/*
 * Moves the object right at 60 units per second after a random 10–19 second wait, then wraps it to
 * x = -375, stops it and schedules the next run.
 */
using UnityEngine;

public class pandaScript : MonoBehaviour
{

	private Vector2 velocity;
	private bool moving;

	void Start ()
	{
		velocity = Vector2.zero;
		int rng = Random.Range (10, 20);
		Invoke ("beginMove", rng);
	}

	void beginMove ()
	{
		moving = true;
		velocity = new Vector2 (60f, 0);
	}

	void Update ()
	{
		if (moving) {
			transform.Translate (velocity * Time.deltaTime);
			Vector3 pos = transform.position;
			if (pos.x >= 375f) {
				pos.x = -375f;
				transform.position = pos;
				moving = false;
				velocity = Vector2.zero;
				int rng = Random.Range (10, 20);
				Invoke ("beginMove", rng);
			}
		}
	}
}
