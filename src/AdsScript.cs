/*
 * Shows rewarded video ads and turns the outcome into game flow. ShowRewardedAd stores the reward
 * and the callback, and HandleShowResult reads them when the ad ends.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsScript : MonoBehaviour
{
    public enum Reward
    {
        revive
    }

    public string gameId;
    public string rewardedPlacementId = "rewardedVideo";

    private Reward reward;
    private System.Action rewardedAction;

    void Start()
    {
        Advertisement.Initialize(gameId);
    }

    public void ShowRewardedAd(Reward reward, System.Action rewardedAction)
    {
        this.reward = reward;
        this.rewardedAction = rewardedAction;
        Advertisement.Show(rewardedPlacementId, new ShowOptions { resultCallback = HandleShowResult });
    }

    void HandleShowResult(ShowResult result)
    {
        // Only a finished revive ad revives the guard. setReviving must come before resetGame so
        // that resetGame takes its revive branch instead of starting a fresh run. Any other result
        // ends the game.
        if (result == ShowResult.Finished && reward == Reward.revive)
        {
            GameControllerScript.Instance.revivePlayer();
            GameControllerScript.Instance.setReviving();
            GameControllerScript.Instance.resetGame();
            if (rewardedAction != null)
            {
                rewardedAction();
            }
        }
        else
        {
            GameControllerScript.Instance.prepareGameOver();
            GameControllerScript.Instance.UnpauseGame();
        }
    }
}
