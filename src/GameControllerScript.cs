/*
 * Runs each round of play and holds its state: startGame begins a run, Update checks achievements
 * every frame and ends the super move once its laser is gone, and prepareGameOver or resetGame
 * close or restart the run. Persistent values such as coins, rank, high score and selections live
 * in SaveDataManager, which Awake loads before Start reads them. Fighters are switched in pairs by
 * index. Escape runs the newest action on a stack that other code pushes and pops. Other scripts
 * reach this object through the static Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameControllerScript : MonoBehaviour {

	public static GameControllerScript Instance;

	public UIManager uiManager;
	public AdsScript adManager;
	public bool isTitleScreen = true;
	public int scorenow;
	public bool hasShownGameOverResumePopup;

	public playerScript player;
	public GameObject[] fighters; // mea, bertha, biu, cebol: the order of CharacterType
	public GameObject laserprefab;
	public Text scoreText;
	public Text[] coinTexts;
	public Image background;
	public int maxsp = 12;

	private bool startgame;
	private bool reviving;
	private string curpowerup = "";
	private int sp;
	private bool supermove;
	private GameObject laser;
	private bool waitsuperrevive;
	/// <summary>
	/// Used as a stack: Escape runs only the last action, and RemoveLastBackKeyAction pops it.
	/// </summary>
	private List<System.Action> backKeyActions = new List<System.Action>();

	// one goal a rank, in one run
	private string[] achievementKind = { "jump", "spin kick", "deflect", "jump", "spin kick", "deflect" };
	/// <summary>
	/// Parallel to achievementKind and indexed by the saved rank, so rank 0 needs 5 jumps and rank
	/// 3 needs 15.
	/// </summary>
	private int[] achievementGoal = { 5, 3, 3, 15, 8, 10 };

	void Awake () {
		Instance = this;
		SaveDataManager.Load();
	}

	void Start () {
		enableChar(SaveDataManager.data.selectedCharacterLeft);
		enableChar(SaveDataManager.data.selectedCharacterRight);
		UpdateBG();
		updateCoin();
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && backKeyActions.Count > 0) {
			backKeyActions[backKeyActions.Count - 1]();
		}
		if(startgame) {
			checkAchievementInGame();
		}
		if(supermove && !laser) {
			supermove = false;
			uiManager.cutinleft.SetActive(false);
			if(waitsuperrevive) {
				waitsuperrevive = false;
				player.beginReviveSequence();
			}
		}
	}

	public void startGame() {
		isTitleScreen = false;
		startgame = true;
		hasShownGameOverResumePopup = false;
		scorenow = 0;
		// Adding zero refreshes scoreText after the reset.
		addScore(0);
		resetSP();
		nullPowerup();
		player.parBarrier.SetActive(false);
		player.resetCounterAch();
		// A chosen powerup is used up when a run starts. Its state drops back to unlocked and the
		// selection is cleared and saved, so the next run needs it chosen again. A shield also
		// raises the barrier at once.
		if(SaveDataManager.data.CheckIfPowerupSelected()) {
			PowerupType powerup = (PowerupType)SaveDataManager.data.selectedPowerup;
			curpowerup = powerup.ToString();
			SaveDataManager.data.powerupStateDict[powerup] = PowerupState.unlocked;
			SaveDataManager.data.selectedPowerup = -1;
			SaveDataManager.Save();
			if(powerup == PowerupType.shield) {
				player.enableBarrier();
			}
		}
		enableChar(SaveDataManager.data.selectedCharacterLeft);
		enableChar(SaveDataManager.data.selectedCharacterRight);
		UnpauseGame();
		player.mulainow();
	}

	public bool getStartGame() {
		return startgame;
	}

	public string getCurentPowerup() {
		return curpowerup;
	}

	public void nullPowerup() {
		curpowerup = "";
	}

	public bool isMultiplier() {
		return curpowerup == PowerupType.multiplier.ToString();
	}

	public void addScore(int score) {
		scorenow += score;
		scoreText.text = scorenow.ToString();
	}

	public void addCoin(int coin) {
		SaveDataManager.data.coins += coin;
		SaveDataManager.Save();
		updateCoin();
	}

	public void updateCoin() {
		foreach(Text coinText in coinTexts) {
			coinText.text = SaveDataManager.data.coins.ToString();
		}
	}

	public GameObject enableChar(string id) {
		// Parse throws for an id that is not a CharacterType name. Fighters pair as 0-1 and 2-3,
		// and XOR with 1 gives the partner: "biu" is 2, so cebol at 3 is hidden and biu is shown.
		int i = (int)System.Enum.Parse(typeof(CharacterType), id);
		fighters[i ^ 1].SetActive(false);
		fighters[i].SetActive(true);
		return fighters[i];
	}

	public GameObject getEnemyLeft() {
		// Only one fighter of each pair is active, so the left enemy is whichever of mea or bertha
		// is active.
		return fighters[0].activeSelf ? fighters[0] : fighters[1];
	}

	public GameObject getEnemyRight() {
		return fighters[2].activeSelf ? fighters[2] : fighters[3];
	}

	public void PauseGame() {
		player.pauseAnim();
		getEnemyLeft().GetComponent<enemyBasic>().stop();
		getEnemyRight().GetComponent<enemyBasic>().stop();
	}

	public void UnpauseGame() {
		player.resumeAnim();
		getEnemyLeft().GetComponent<enemyBasic>().resume();
		getEnemyRight().GetComponent<enemyBasic>().resume();
	}

	public void prepareGameOver() {
		startgame = false;
		if(scorenow > SaveDataManager.data.highScore) {
			SaveDataManager.data.highScore = scorenow;
		}
		SaveDataManager.Save();
		uiManager.ShowGameOver();
	}

	public void setReviving() {
		reviving = true;
	}

	public void resetGame() {
		foreach(string tag in new string[] { "Projectile", "ProjectileSoft" }) {
			foreach(GameObject projectile in GameObject.FindGameObjectsWithTag(tag)) {
				Destroy(projectile);
			}
		}
		// After an ad revive the run goes on: projectiles are cleared, a revive powerup is spent
		// and play resumes. Otherwise the guard is revived and a fresh run begins through
		// startGame.
		if(reviving) {
			reviving = false;
			if(curpowerup == PowerupType.revive.ToString()) {
				nullPowerup();
			}
			UnpauseGame();
		} else {
			player.revive();
			startGame();
		}
	}

	public void revivePlayer() {
		player.revive();
	}

	public void darkenBG() {
		uiManager.darkLayer.ShowFade(0.6f, 0.2f, () => uiManager.darkLayer.Hide(DarkLayerController.AnimationType.Fade), 1.5f);
	}

	public void beginShakeVertical() {
		StartCoroutine(shakeVertical());
	}

	IEnumerator shakeVertical() {
		Transform cam = Camera.main.transform;
		// Six steps of 0.05 seconds alternate the camera between y 6 and -6, then set it back to
		// 0. x is forced to 0 throughout.
		for(int i = 0; i < 6; i++) {
			cam.position = new Vector3(0, i % 2 == 0 ? 6f : -6f, cam.position.z);
			yield return new WaitForSeconds(0.05f);
		}
		cam.position = new Vector3(0, 0, cam.position.z);
	}

	public void UpdateBG() {
		background.sprite = Library.backgroundLibrary.GetBackground(SaveDataManager.data.SelectedBackground).flatImage;
	}

	public void checkAchievementInGame() {
		int rank = SaveDataManager.data.rank;
		// Past the last rank, of which there are six, nothing is left to check.
		if(rank >= achievementGoal.Length) {
			return;
		}
		// The jump count is the default and is replaced for the other two kinds. The counters come
		// from playerScript, and startGame resets them through resetCounterAch.
		int count = player.getJumpCount();
		if(achievementKind[rank] == "spin kick") {
			count = player.getSpinKickCount();
		}
		if(achievementKind[rank] == "deflect") {
			count = player.getDeflectCount();
		}
		// Example: at rank 1 the goal is 3 spin kicks, so the third raises rank to 2, unlocks by
		// rank, saves and shows "3 spin kicks in one run! Rank 2". The next frame tests the new
		// rank against the same counts.
		if(count >= achievementGoal[rank]) {
			SaveDataManager.data.rank++;
			SaveDataManager.data.UnlockByRank();
			SaveDataManager.Save();
			uiManager.ShowAchievement(achievementGoal[rank] + " " + achievementKind[rank] + "s in one run! Rank " + (rank + 1));
		}
	}

	public void AddBackKeyAction(System.Action action, bool removeOnBack) {
		// With removeOnBack, the wrapper first pops the top entry and then runs the action, so a
		// one-time action leaves the stack when Escape fires it.
		backKeyActions.Add(removeOnBack ? () => { RemoveLastBackKeyAction(); action(); } : action);
	}

	public void RemoveLastBackKeyAction() {
		if(backKeyActions.Count > 0) {
			backKeyActions.RemoveAt(backKeyActions.Count - 1);
		}
	}

	public bool getMuteSFX() {
		return SaveDataManager.data.muteSFX;
	}

	// the super move: each throw fills the SP; when full, the left fighter's cut-in and laser
	public void addSP() {
		sp++;
		// With maxsp 12, the twelfth call starts the super move and resets sp. During a super move
		// or after death sp keeps counting, so the move fires on the first call after both clear.
		if(sp >= maxsp && !supermove && !player.isDeath()) {
			sp = 0;
			supermove = true;
			uiManager.cutinleft.SetActive(true);
			// The laser appears 150 to the right of the active left fighter. Update watches this
			// reference and ends the move once the object is destroyed.
			laser = Instantiate(laserprefab, getEnemyLeft().transform.position + new Vector3(150f, 0, 0), Quaternion.identity);
		}
	}

	public void resetSP() {
		sp = 0;
	}

	public bool isSuperMove() {
		return supermove;
	}

	public bool isLaser() {
		// Unity's object-to-bool conversion makes this false once the laser has been destroyed.
		return laser;
	}

	/// <summary>
	/// When set, Update starts player.beginReviveSequence as soon as the super move ends.
	/// </summary>
	public void setWaitSuperRevive(bool wait) {
		waitsuperrevive = wait;
	}

	public bool isCallBoomerang() {
		return false;
	}
}
