/*
 * Plays named player sound effects through one AudioSource, unless the GameControllerScript on the
 * object tagged GameController reports sound effects as muted. Awake caches both the source and
 * that object, so playSound must not be called before Awake. Any name that matches no check plays
 * nothing.
 */
using UnityEngine;

public class playerAudioScript : MonoBehaviour {

	public AudioClip jumpSound;
	public AudioClip spinkickSound;
	public AudioClip deathSound;
	public AudioClip landSound;
	public AudioClip gameoverJatohSound;
	public AudioClip deflectSound;
	public AudioClip damagedSound;
	public AudioClip siulSound;
	public AudioClip cumiSound;
	GameObject game;
	
	public float jumpVol;
	public float spinkickVol;
	public float deathVol;
	public float landVol;
	public float gameoverJatohVol;
	public float deflectVol;
	public float damagedVol;

	AudioSource source;

	void Awake () {
		source = GetComponent<AudioSource>();
		game = GameObject.FindGameObjectWithTag("GameController");
	}
	
	/// <summary>
	/// what is compared with exact, case-sensitive string equality; the names are distinct, so at
	/// most one clip plays per call.
	/// </summary>
	public void playSound (string what)
	{
		if(!game.GetComponent<GameControllerScript>().getMuteSFX())
		{
			if (what == "jump") {
				source.PlayOneShot (jumpSound, this.jumpVol);
			}
			if (what == "damaged") {
				source.PlayOneShot (damagedSound, this.damagedVol);
			}
			if (what == "deflect") {
				source.PlayOneShot (deflectSound, this.deflectVol);
			}		
			if (what == "gameoverjatoh") {
				source.PlayOneShot (gameoverJatohSound, this.gameoverJatohVol);
			}		
			if (what == "spin") {
				source.PlayOneShot (spinkickSound, this.spinkickVol);
			}
			if (what == "death") {
				source.PlayOneShot (deathSound, this.deathVol);
			}
			if (what == "land") {
				source.PlayOneShot (landSound, this.landVol);
			}
			if (what == "siul") {
				source.PlayOneShot (siulSound, this.landVol);
			}
			if (what == "cumi") {
				source.PlayOneShot (cumiSound, this.landVol);
			}
		}
	}

}
