/*
 * SaveData holds the player's progress and choices. SaveDataManager keeps one static copy in data:
 * Load reads it from PlayerPrefs as JSON and Save writes it back, so Load must run before data is
 * used. With nothing stored, a new SaveData locks every powerup and background and then unlocks
 * what its rank allows. Loading uses ObjectCreationHandling.Replace, so the saved collections
 * replace the ones the constructor filled instead of being merged into them.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class SaveData
{
    public int highScore;
    public int coins;
    public int rank;
    public string selectedCharacterLeft = "mea";
    public string selectedCharacterRight = "biu";
    /// <summary>
    /// -1 means no powerup is chosen; CheckIfPowerupSelected treats any value of 0 or more as a
    /// choice.
    /// </summary>
    public int selectedPowerup = -1;
    public int selectedBackground;
    public int gameOverReviveAdsCounter = 3;
    public bool muteSFX;
    public bool tutorialShown;
    public List<CharacterType> boughtCharacters = new List<CharacterType>();
    public Dictionary<PowerupType, PowerupState> powerupStateDict = new Dictionary<PowerupType, PowerupState>();
    public Dictionary<BackgroundType, BackgroundAvaibilityState> backgroundAvaibilityDict = new Dictionary<BackgroundType, BackgroundAvaibilityState>();

    public SaveData()
    {
        foreach (PowerupType powerupType in System.Enum.GetValues(typeof(PowerupType)))
        {
            powerupStateDict[powerupType] = PowerupState.locked;
        }
        foreach (BackgroundType backgroundType in System.Enum.GetValues(typeof(BackgroundType)))
        {
            backgroundAvaibilityDict[backgroundType] = BackgroundAvaibilityState.locked;
        }
        UnlockByRank();
    }

    /// <summary>
    /// Kept out of the JSON because selectedBackground already stores the same choice as an int.
    /// </summary>
    [JsonIgnore]
    public BackgroundType SelectedBackground { get { return (BackgroundType)selectedBackground; } }

    public void SetSelectedBackground(BackgroundType backgroundType)
    {
        selectedBackground = (int)backgroundType;
        SaveDataManager.Save();
    }

    public bool CheckIfCharacterUnlocked(CharacterType characterType)
    {
        // Characters have no stored state: one counts as unlocked if it was bought or if rank has
        // reached the rankToUnlock that the character library gives for it.
        return boughtCharacters.Contains(characterType) || rank >= Library.characterLibrary.GetCharacter(characterType).rankToUnlock;
    }

    public bool CheckIfBackgroundUnlocked(BackgroundType backgroundType)
    {
        // Reads only the stored state, so a background earned by rank shows as unlocked only after
        // UnlockByRank has run for that rank.
        return backgroundAvaibilityDict[backgroundType] == BackgroundAvaibilityState.unlocked;
    }

    public bool CheckIfPowerupSelected()
    {
        return selectedPowerup >= 0;
    }

    // reaching a rank unlocks the powerups and backgrounds that need it
    public void UnlockByRank()
    {
        // The keys are copied first so that values can be set while looping. Only locked powerups
        // change, so a bought one keeps that state.
        foreach (PowerupType powerupType in new List<PowerupType>(powerupStateDict.Keys))
        {
            if (powerupStateDict[powerupType] == PowerupState.locked && rank >= Library.powerupLibrary.GetPowerup(powerupType).rankToUnlock)
            {
                powerupStateDict[powerupType] = PowerupState.unlocked;
            }
        }
        foreach (BackgroundType backgroundType in new List<BackgroundType>(backgroundAvaibilityDict.Keys))
        {
            if (rank >= Library.backgroundLibrary.GetBackground(backgroundType).rankToUnlock)
            {
                backgroundAvaibilityDict[backgroundType] = BackgroundAvaibilityState.unlocked;
            }
        }
    }
}

public class SaveDataManager
{
    private const string saveKey = "saveData";
    private static JsonSerializerSettings settings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };

    public static SaveData data;

    public static void Load()
    {
        string json = PlayerPrefs.GetString(saveKey);
        data = json == "" ? new SaveData() : JsonConvert.DeserializeObject<SaveData>(json, settings);
    }

    public static void Save()
    {
        PlayerPrefs.SetString(saveKey, JsonConvert.SerializeObject(data));
        PlayerPrefs.Save();
    }
}
