/*
 * An enemy that throws a projectile toward the far side at random intervals between throwmin and
 * throwmax, while the game runs and no super move is on. It can be carried off and replaced by its
 * pair.
 */
using UnityEngine;

public class enemyBasic : MonoBehaviour {

	public string enemyName;
	public string pairName;
	public GameObject projectile;
	public float projectilespd;
	public float throwmin;
	public float throwmax;

	private bool stopped;
	private float throwtimer;
	private float homex;

	void Start () {
		homex = transform.position.x;
		throwtimer = Random.Range(throwmin, throwmax);
	}

	public string getEnemyName() {
		return enemyName;
	}

	public void stop() {
		stopped = true;
	}

	public void resume() {
		stopped = false;
	}

	void Update () {
		if(stopped || !GameControllerScript.Instance.getStartGame() || GameControllerScript.Instance.isSuperMove()) {
			return;
		}
		throwtimer -= Time.deltaTime;
		if(throwtimer <= 0) {
			throwtimer = Random.Range(throwmin, throwmax);
			GameObject thrown = Instantiate(projectile, transform.position, Quaternion.identity);
			// homex below 0 throws rightwards, otherwise leftwards.
			thrown.GetComponent<Rigidbody>().velocity = new Vector2(homex < 0 ? projectilespd : -projectilespd, 0);
			// The projectile lives 800 / projectilespd seconds, so a speed of 400 gives 2 s.
			Destroy(thrown, 800f / projectilespd);
			GameControllerScript.Instance.addSP();
		}
	}

	//carried off by the squid, the pair takes the place
	public void throwAway() {
		// Moves out to three times homex, for example from -2 to -6. The swap follows 0.1 s after
		// the 0.3 s move ends.
		iTween.MoveTo(gameObject, iTween.Hash("x", homex * 3, "time", 0.3f, "easetype", "linear"));
		Invoke("swapWithPair", 0.4f);
	}

	private void swapWithPair() {
		transform.position = new Vector2(homex, transform.position.y);
		GameControllerScript.Instance.enableChar(pairName);
		GameControllerScript.Instance.player.continueAfterRevived();
	}
}
