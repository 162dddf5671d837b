/*
 * Runs the player character: a tap jumps and holding boosts the jump, a second tap in the air
 * starts a hovering spin kick, gravity is applied by hand, a downward ray finds the ground, and
 * projectile hits lead to the death, revive and game-over flows. Update reads input and counts
 * down the kick hover. FixedUpdate turns velocity into Rigidbody motion. The ground ray only runs
 * once falling is set. OnTriggerEnter branches on whether the kick collider is enabled: while
 * kicking, soft projectiles are knocked away for coins, and otherwise a hit kills unless a shield
 * or invulnerability blocks it. Most game state is read from and written to the
 * GameControllerScript on the object tagged GameController.
 */
using UnityEngine;

public class playerScript : MonoBehaviour {

	/// <summary>
	/// jumped blocks a second jump, so the next tap becomes a spin kick instead. falling is set by
	/// gravity once velocity.y turns negative, and it gates the ground ray. onground is set only by
	/// that ray.
	/// </summary>
	private bool onground;
	private bool jumped;
	private bool falling;
	private bool touchdown;

	public float jump_power;
	public float gravityspd;
	public float gravitylimit;

	/// <summary>
	/// Achievement counters are cleared by resetCounterAch and revive, except while the current
	/// powerup is "revive".
	/// </summary>
	private int jumpcnt;
	private int spinkickcnt;
	
	private int deflectcnt;
	
	private bool invulnerable;

	private Vector2 velocity = Vector2.zero;
	private int margin = 20;
	private Rect box;

	/// <summary>
	/// btnpresstimer is the time left in the hold-to-boost window after a jump. freezetimer is the
	/// time left in the spin-kick hover, during which gravity and boost are suspended.
	/// </summary>
	private float btnpresstimer;
	private float freezetimer;

	private bool airfreezed;
	private bool death;

	//deathparticle+animpart
	private tk2dSpriteAnimator anim;
	private tk2dSprite sprite;
	public Transform DeathParticle;
	/// <summary>
	/// Cleared on a death hit and set on the first landing after it, so the game-over landing
	/// effects run once per death.
	/// </summary>
	private bool mentaljatuh;

	private GameObject gamecontroller;
	
	private GameObject shadow;
	private tk2dSpriteAnimator shadowanim;
	
	public BoxCollider maincollider;
	public BoxCollider hitcollider;
	
	public Transform particlea;
	public Transform parImpactMea;
	public Transform parImpactBiu;
	public Transform parImpactBertha;
	public Transform parImpactDuo;
	
	public GameObject parBarrier;
	public GameObject coinprefab;
	
	public GameObject ghost;
	public GameObject smoke;
	private float lasthadokholder;

	private int blinkinviscnt;

	private playerAudioScript audioscript;
	
	private Rigidbody body;
	
	void Start ()
	{
		onground = true;
		anim = GetComponent<tk2dSpriteAnimator> ();
		gamecontroller = GameObject.FindGameObjectWithTag ("GameController");
		shadow = GameObject.FindGameObjectWithTag ("Shadow");
		shadowanim = shadow.GetComponent<tk2dSpriteAnimator> ();
		body = GetComponent<Rigidbody> ();
		sprite = GetComponent<tk2dSprite> ();
		audioscript = GetComponent<playerAudioScript> ();
		// The enabled state of the hit collider doubles as the "kicking" flag in OnTriggerEnter,
		// so it starts off.
		hitcollider.enabled = false;
		
		parBarrier.SetActive(false);
	}
	
	public void pauseAnim() {
		anim.Pause();
	}
	
	public void resumeAnim() {
		anim.Resume();
	}
	
	public void setLastHadokY(float ypos) {
		lasthadokholder = ypos;
	}

	private void updateBox ()
	{
		box = new Rect (maincollider.bounds.min.x, maincollider.bounds.min.y, maincollider.bounds.size.x, maincollider.bounds.size.y);
	}

	private void checkCollisionRay ()
	{
		// The ray starts at the box's vertical center and reaches box.height * kalivar downward;
		// the dead factor of 0.5 makes the body rest lower.
		Vector3 point = new Vector3 (transform.position.x, box.center.y, 0);
		float kalivar =1.4f;

		if (death) {
			kalivar = 0.5f;
		}
		RaycastHit hit;
		// Only the first collider hit counts; if it is not tagged Ground, nothing happens this
		// frame.
		if (Physics.Raycast(point, Vector3.down, out hit, box.height * kalivar)) {
			if(hit.collider.tag == "Ground") {
				if(!onground && gamecontroller.GetComponent<GameControllerScript>().getStartGame())
				{
					audioscript.playSound ("land");
				}
				airfreezed = false;
				onground = true;
				jumped = false;
				falling = false;
				velocity.y = 0;
				btnpresstimer = 0;
				GameObject ground = GameObject.FindGameObjectWithTag ("Ground");
				// Example: ground at y -100 with a 20-high collider and a 30-high box gives -100 +
				// 42 + 10 = -48 while alive; x is always reset to 0.
				transform.position = new Vector2 (0, ground.transform.position.y + (box.height * kalivar) + (ground.GetComponent<BoxCollider>().bounds.size.y/2));
				if(!death)
				{
					anim.Play("satpam_idle");
				}
				else
				{
					//mati yg kena jatoh
					if(!mentaljatuh)
					{
						// With the revive powerup, the revive starts 0.4 s after this landing, or
						// it is left to the super move through setWaitSuperRevive.
						mentaljatuh = true;
						audioscript.playSound("gameoverjatoh");
						gamecontroller.GetComponent<GameControllerScript>().beginShakeVertical();
						if(gamecontroller.GetComponent<GameControllerScript>().getCurentPowerup() == "revive")
						{
							if(!gamecontroller.GetComponent<GameControllerScript>().isSuperMove())
							{
								Invoke("beginReviveSequence", 0.4f);
							}
							else
							{
								gamecontroller.GetComponent<GameControllerScript>().setWaitSuperRevive(true);
							}
						}
					}
				}
				
			}
		}
	}
	private void normalSpeed()
	{
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
	}
	/// <summary>
	/// The chain runs through Invoke: smoke, then the ghost 0.4 s later, then the squid pass 0.7 s
	/// after that. The squid pass wakes the player after 0.5 s and settles the fighter swap after
	/// 0.6 s.
	/// </summary>
	public void beginReviveSequence() {
		gamecontroller.GetComponent<GameControllerScript>().darkenBG();
		showSmokeGhost();
	}
	
	private void showSmokeGhost() {
		smoke.SetActive(true);
		smoke.GetComponent<tk2dSpriteAnimator>().Play("par_smoke");
		Invoke("showGhost",0.4f);
	}
	
	private void showGhost() {
		ghost.SetActive(true);
		ghost.GetComponent<tk2dSpriteAnimator>().PlayFromFrame("satpam_ghost", 1);
		audioscript.playSound("siul");
		Invoke("ghostGoAway",0.7f);
	}
	
	private void ghostGoAway() {
		smoke.SetActive(true);
		smoke.GetComponent<tk2dSpriteAnimator>().PlayFromFrame("par_smoke", 1);
		ghost.SetActive(false);
		squidGo();
	}
	
	private void squidGo() {
		GameObject squid = GameObject.FindGameObjectWithTag("Squid");
		// Integer Random.Range excludes the upper bound, so rng is 0 or 1: 0 sends the squid left
		// to right, and 1 mirrors it.
		int rng = Random.Range(0,2);
		if(rng == 0) {
			squid.transform.localScale = new Vector2(1.5f,1.5f);
			squid.transform.position = new Vector2(-500,-44);
			iTween.MoveTo(squid, iTween.Hash("x", 500, "time", 0.6f, "delay", 0.2f, "easetype","linear"));
		} else {
			squid.transform.localScale = new Vector2(-1.5f,1.5f);
			squid.transform.position = new Vector2(500,-44);
			iTween.MoveTo(squid, iTween.Hash("x", -500, "time", 0.6f, "delay", 0.2f, "easetype","linear"));
		}
		audioscript.playSound("cumi");
		Invoke("SquidSwapFighter",0.6f);
		Invoke("wakePlayer",0.5f);
	}
	
	private void wakePlayer() {
		gamecontroller.GetComponent<GameControllerScript>().revivePlayer();
	}
	
	private void SquidSwapFighter() {
		GameObject squid = GameObject.FindGameObjectWithTag("Squid");
		// The side is read from the squid's x in mid-tween, not from rng. If that character is
		// locked, no enemy is thrown and the game resets at once.
		if(squid.transform.position.x < 0) {
			if (SaveDataManager.data.CheckIfCharacterUnlocked(CharacterType.bertha))
			{
				GameObject bertha = gamecontroller.GetComponent<GameControllerScript>().getEnemyLeft();
				bertha.GetComponent<enemyBasic>().throwAway();
			}
			else
			{
				continueAfterRevived();
			}
		} else {
			if (SaveDataManager.data.CheckIfCharacterUnlocked(CharacterType.cebol))
			{
				GameObject cebol = gamecontroller.GetComponent<GameControllerScript>().getEnemyRight();
				cebol.GetComponent<enemyBasic>().throwAway();
			}
			else
			{
				continueAfterRevived();
			}
		}
	}
	
	private void disableGhost() {
		ghost.SetActive(false);
	}
	
	public void continueAfterRevived() {
		ghost.SetActive(false);
		smoke.SetActive(false);
		gamecontroller.GetComponent<GameControllerScript>().setReviving();
		gamecontroller.GetComponent<GameControllerScript>().resetGame();
	}
	
	private void swapOneFighter() {
		gamecontroller.GetComponent<GameControllerScript>().enableChar("bertha");
	}
	
	private void switchHitCollider() {
		hitcollider.enabled = true;
	}

	private void switchMainCollider() {
		hitcollider.enabled = false;
	}

	public void enableBarrier() {
		parBarrier.SetActive(true);
	}
	
	public bool isInvulnerable() {
		return invulnerable;
	}
	
	public void destroyBarrier() {
		parBarrier.SetActive(false);
		invulnerable = true;
		startInvulnerableState();
	}
	
	private void startInvulnerableState() {
		InvokeRepeating("blinking", 0f, 0.1f);
	}
	
	/// <summary>
	/// Runs every 0.1 s: even counts hide the sprite and odd counts show it. Call 20 (count 19)
	/// makes it opaque and then stops at 1.9 s, so the sprite ends visible.
	/// </summary>
	private void blinking() {
		if(blinkinviscnt%2==0) {
			GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0f);
		} else {
			GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,1f);
		}
		blinkinviscnt++;
		if(blinkinviscnt >= 20) {
			blinkinviscnt = 0;
			invulnerable = false;
			CancelInvoke("blinking");
		}
	}

	private void checkDownInput ()
	{		
		if (Input.GetMouseButtonDown (0)) {
			if(gamecontroller.GetComponent<GameControllerScript>().getStartGame())
			{
				touchdown = true;

				Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// A tap with world x at most -275 and y at least 65 never jumps or kicks, though
				// touchdown is still set.
				if(pos.x > -275f || pos.y < 65f)
				{

				// Only one kick is allowed until landing, because airfreezed is cleared by the
				// ground ray, by revive and by death hits.
				if (!jumped && !death)
				{

					btnpresstimer = 0.12f;
					jump ();
					shadowanim.Play("shadow_mengecil");
					audioscript.playSound("jump");
				}
				else if(!airfreezed && !death)
				{
					switchHitCollider();
					airfreezed = true;
					spinkickcnt++;
					shadowanim.Pause();
					anim.Play("satpam_fly2");
					audioscript.playSound("spin");
					// The vertical speed is zeroed and the player hovers for 0.425 s; Update ends
					// the hover, plays the jump animation again and disables the hit collider.
					velocity.y = 0;
					freezetimer = 0.425f;
				}
				}
			}
		}			
		if (Input.GetMouseButtonUp (0))
		{
			touchdown = false;
		}
	}

	public void mulainow ()
	{
		falling = true;
	}

	private void jump ()
	{
		// This adds to the current vertical speed, which is 0 after a landing.
		velocity.y += jump_power;
		anim.Play("satpam_jump");
		jumpcnt++;
		jumped = true;
		onground = false;
		gamecontroller.GetComponent<GameControllerScript>().checkAchievementInGame();
	}

	public void resetCounterAch ()
	{
	if(gamecontroller.GetComponent<GameControllerScript>().getCurentPowerup() != "revive")
	{
		jumpcnt = 0;
		spinkickcnt = 0;
		deflectcnt = 0;
	}
	}

	public void revive() {
		transform.position = new Vector2(0, -60.9f);
		death = false;
		if(gamecontroller.GetComponent<GameControllerScript>().getCurentPowerup() != "revive")
		{
			jumpcnt = 0;
			spinkickcnt = 0;
			deflectcnt = 0;
		}
		shadowanim.Resume();
		airfreezed = false;
		falling = false;
		anim.Play("satpam_idle");
	}

	public int getJumpCount ()
	{
		return jumpcnt;
	}

	public int getSpinKickCount ()
	{
		return spinkickcnt;
	}

	public int getDeflectCount ()
	{
		return deflectcnt;
	}
	
	public bool isDeath() {
		return this.death;
	}

	private void applyJumpForce ()
	{
		// In FixedUpdate, deltaTime is the fixed step, so at 0.02 each boosted step adds
		// jump_power * 0.12. About six steps fit the 0.12 s window, roughly 0.72 * jump_power
		// extra.
		velocity.y += (jump_power * Time.deltaTime *6f) ;
	}

	void FixedUpdate ()
	{
		//increase jump power if button down
		if (touchdown && btnpresstimer > 0f && !falling && freezetimer <= 0) {
			btnpresstimer -= Time.deltaTime;
			applyJumpForce ();
		}
		//apply gravity anyway
		gravity ();
		// At a 0.02 step, the stored velocity reaches the Rigidbody scaled by 1.1.
		body.velocity = velocity * Time.deltaTime * 55;
	}

	private void gravity ()
	{
		if(!onground && freezetimer <= 0) {
			velocity.y -= (gravityspd * Time.deltaTime * 55);
			if (velocity.y <= -gravitylimit) {
				velocity.y = -gravitylimit;
			}
		}

		// The first negative velocity sets falling once, which starts the shadow grow and turns on
		// the ground ray in Update.
		if (velocity.y < 0) {
			if(!falling) {
				shadowanim.Resume ();
				shadowanim.Play ("shadow_membesar");
			}
			falling = true;
		}
	}


	private void updateVelocity ()
	{
		//update our velocity based on our input
		transform.Translate (velocity * Time.deltaTime);
	}

	void Update () {
		updateBox ();
		checkDownInput ();
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);
		// When the hover reaches zero, gravity and boost resume on the next fixed step.
		if (!onground && freezetimer > 0) {
			freezetimer -= Time.deltaTime;
			if(freezetimer <= 0)
			{
				shadowanim.Resume ();
				anim.Play("satpam_jump");
				freezetimer = 0;
				switchMainCollider();
			}
		}

		if (falling) {
			checkCollisionRay ();
		}
	}

	void LateUpdate(){
	}
	
	private void stopEnemies() {
		GameObject[] es = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject e in es) {
			e.GetComponent<enemyBasic>().stop();
		}
	}
	
	private void resumeEnemies() {
		GameObject[] es = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject e in es) {
			e.GetComponent<enemyBasic>().resume();
		}
	}
	
	private void beginSlowmo() {
		Time.timeScale = 0.2f;
		// At 0.2, fixedDeltaTime is 0.004 scaled seconds, still 0.02 real seconds per physics
		// step. Invoke delays run in scaled time, so a 0.2 s Invoke here takes about one real
		// second.
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
	}
	
	private void waitNPrepareGameOver(){
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		
		SaveDataManager.data.gameOverReviveAdsCounter--;
		
		// The ad popup needs an ad ready and the popup flag unset, plus either a spent counter or
		// a score 1 to 4 below the high score (e.g. 50 - 47 = 3). Showing it resets the counter to
		// 3.
		int highscoreDiff = SaveDataManager.data.highScore - GameControllerScript.Instance.scorenow;
		
		bool overAdsCounter = SaveDataManager.data.gameOverReviveAdsCounter <= 0 || (highscoreDiff > 0 && highscoreDiff < 5);
		
		if (UnityEngine.Advertisements.Advertisement.IsReady() && !GameControllerScript.Instance.hasShownGameOverResumePopup && overAdsCounter)
		{
			SaveDataManager.data.gameOverReviveAdsCounter = 3;
			
			GameControllerScript.Instance.uiManager.gameOverResumePopup.Show();
			GameControllerScript.Instance.PauseGame();
		}
		else
		{
			gamecontroller.GetComponent<GameControllerScript>().prepareGameOver();
		}
	}

	private void mental() {
		// Launches the dead player upward with a speed that depends on deltaTime, e.g. 1100 * 0.02
		// * 35 = 770. Clearing falling holds back the ground ray until the descent.
		velocity.y = (1100) * Time.deltaTime * 35f;
		falling = false;
		jumped = true;
		onground = false;
		mentaljatuh = false;
	}
	private void resetTint(){
		GetComponent<tk2dSprite> ().color = Color.white;
	}
	
	/// <summary>
	/// where is 0 for the left enemy and 1 for the right; enemy names other than those checked
	/// spawn no effect.
	/// </summary>
	private void addImpact(Vector2 impactpos, int where) {
		if(where==0) {
			if(gamecontroller.GetComponent<GameControllerScript>().getEnemyLeft().GetComponent<enemyBasic>().getEnemyName() == "mea") {
				Instantiate(parImpactMea, impactpos, Quaternion.identity);
			}
			
			if(gamecontroller.GetComponent<GameControllerScript>().getEnemyLeft().GetComponent<enemyBasic>().getEnemyName() == "bertha") {
				Instantiate(parImpactBertha, impactpos, Quaternion.identity);
			}
			
		} else {
			if(gamecontroller.GetComponent<GameControllerScript>().getEnemyRight().GetComponent<enemyBasic>().getEnemyName() == "biu") {
				Instantiate(parImpactBiu, impactpos, Quaternion.identity);
			}
			if(gamecontroller.GetComponent<GameControllerScript>().getEnemyRight().GetComponent<enemyBasic>().getEnemyName() == "cebol") {
				Instantiate(parImpactDuo, impactpos, Quaternion.identity);
			}
		}
	}
 
	void OnTriggerEnter(Collider other) {
		if(!hitcollider.enabled) {
			if(other.tag == "Projectile" || other.tag == "ProjectileSoft")
			{
				if(!death)
				{
					if(!invulnerable) {
						// A projectile from the left, or any hit in laser or boomerang mode, gets
						// the left-side impact; boomerang mode uses the mea effect mirrored.
						if(other.transform.position.x < transform.position.x || gamecontroller.GetComponent<GameControllerScript>().isLaser() || gamecontroller.GetComponent<GameControllerScript>().isCallBoomerang()) {
							if(!gamecontroller.GetComponent<GameControllerScript>().isCallBoomerang()) {
								Vector2 impactpos = new Vector2(transform.position.x - 5, other.transform.position.y);
								addImpact(impactpos, 0);
							} else {
								Vector2 impactpos = new Vector2(transform.position.x - 5, other.transform.position.y);
								Transform boom = Instantiate(parImpactMea, impactpos, Quaternion.identity);
								boom.localScale = new Vector2(-1.5f,1.5f);
							}
						} else {
							Vector2 impactpos = new Vector2(other.transform.position.x + 5, other.transform.position.y);
							addImpact(impactpos, 1);
						}
					}
					if(gamecontroller.GetComponent<GameControllerScript>().getCurentPowerup() != "shield")
					{
						if(!invulnerable)
						{
							shadowanim.Play ("shadow_mengecil");
							airfreezed = false;
							freezetimer = 0;
							mental ();
							anim.Play("satpam_mokad");
							death = true;
							jumped = true;
							stopEnemies();
							audioscript.playSound("damaged");
							audioscript.playSound("death");
							beginSlowmo();
							// Without revive, the game-over check runs after the slowmo delay;
							// with revive, normal speed comes back and the revive starts on
							// landing.
							if(gamecontroller.GetComponent<GameControllerScript>().getCurentPowerup() != "revive")
							{
								Invoke("waitNPrepareGameOver",0.2f);
							}
							else
							{
								if(!gamecontroller.GetComponent<GameControllerScript>().isSuperMove())
								{
									gamecontroller.GetComponent<GameControllerScript>().resetSP();
								}
								Invoke("normalSpeed", 0.2f);
							}
						}
					}
					else
					{
						// The shield always ends here: the volleyball bounces, and other
						// projectiles are removed unless a super move is active.
						if(other.name == "VolleyBall(Clone)") {
							other.GetComponent<volleyScript>().deflect();
						} else {
							 if(!gamecontroller.GetComponent<GameControllerScript>().isSuperMove()) {
								Destroy(other.gameObject);
							 }
						}
						destroyBarrier();
						gamecontroller.GetComponent<GameControllerScript>().nullPowerup();
					}
				}
			}
			} else {
			if(other.tag == "ProjectileSoft")
				{
					if(other.name == "VolleyBall(Clone)") {
						other.GetComponent<volleyScript>().deflect();
					}
					else if(!death) {
						audioscript.playSound ("deflect");
						if(gamecontroller.GetComponent<GameControllerScript>().isMultiplier())
						{
							gamecontroller.GetComponent<GameControllerScript>().addCoin(2);
						}
						else
						{
							gamecontroller.GetComponent<GameControllerScript>().addCoin(1);
						}
						
						deflectcnt++;
						gamecontroller.GetComponent<GameControllerScript>().addScore(2);
						
						Instantiate(coinprefab, transform.position, Quaternion.identity);
						// Destroy is deferred until the end of the frame, so other's position is
						// still valid for the particle on the next line.
						Destroy (other.gameObject);
						Instantiate(particlea,other.gameObject.transform.position, Quaternion.identity);
					}
				}
				
				// A kick gives no protection from hard projectiles; the else branch runs when a
				// shield is held or the player is invulnerable.
				if(other.tag == "Projectile" && !death) {
					if(gamecontroller.GetComponent<GameControllerScript>().getCurentPowerup() != "shield" && !invulnerable) {
						if(other.transform.position.x < transform.position.x || gamecontroller.GetComponent<GameControllerScript>().isLaser() || gamecontroller.GetComponent<GameControllerScript>().isCallBoomerang()) {
							if(!gamecontroller.GetComponent<GameControllerScript>().isCallBoomerang()) {
								Vector2 impactpos = new Vector2(transform.position.x - 5, other.transform.position.y);
								Instantiate(parImpactMea, impactpos, Quaternion.identity);
							} else {
								Vector2 impactpos = new Vector2(transform.position.x + 5, other.transform.position.y);
								Transform boom = Instantiate(parImpactMea, impactpos, Quaternion.identity);
								boom.localScale = new Vector2(-1.5f,1.5f);
							}
						} else {
							Vector2 impactpos = new Vector2(other.transform.position.x - 15, other.transform.position.y);
							Instantiate(parImpactBiu, impactpos, Quaternion.identity);
						}
						airfreezed = false;
						freezetimer = 0;
						mental ();
						shadowanim.Play ("shadow_mengecil");
						anim.Play("satpam_mokad");
						death = true;
						jumped = true;
						beginSlowmo();
						stopEnemies();
						audioscript.playSound("damaged");
						audioscript.playSound("death");
						if(gamecontroller.GetComponent<GameControllerScript>().getCurentPowerup() != "revive") {
							Invoke("waitNPrepareGameOver",0.2f);
						} else {
							if(!gamecontroller.GetComponent<GameControllerScript>().isSuperMove()) {
								gamecontroller.GetComponent<GameControllerScript>().resetSP();
							}
							Invoke("normalSpeed", 0.2f);
						}
					} else {
						destroyBarrier();
						gamecontroller.GetComponent<GameControllerScript>().nullPowerup();
					}
				}
		}
	}
	
}
