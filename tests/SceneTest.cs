/*
 * Builds the scene afresh for each test and drives it by typed commands passed to Program.Do.
 * Setup redirects the console, seeds Unity's random generator and builds into a new temporary
 * folder. Dispose resets the paid flag and deletes that folder. Parallel tests are turned off
 * because the helpers all reach static state: the console output, the game instance and the save
 * data.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the scene as example/ does, in a data folder of its own, and plays it by typed commands.
public class SceneTest : IDisposable
{
    protected StringWriter output = new StringWriter();
    /// <summary>
    /// xUnit creates one instance per test, so each test gets its own empty data folder.
    /// </summary>
    protected string folder = Directory.CreateTempSubdirectory().FullName;

    public SceneTest()
    {
        // Redirected before Build so that anything written while building also shows up in Said.
        Console.SetOut(output);
        UnityEngine.Random.InitState(7);
        Program.Build(folder);
    }

    public void Dispose()
    {
        // The paid flag is static, so without this reset it would carry into the next test.
        UnityPurchasing.paid = false;
        Directory.Delete(folder, true);
    }

    protected static GameControllerScript Game => GameControllerScript.Instance;
    protected static SaveData Data => SaveDataManager.data;
    protected static playerScript Guard => Game.player;
    protected string Said => output.ToString();

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static string TextOf(string name)
    {
        GameObject go = GameObject.Find(name);
        // Reads a legacy Text if the object has one, else a TextMeshProUGUI; a name that finds no
        // object throws here.
        return go.GetComponent<Text>() != null ? go.GetComponent<Text>().text : go.GetComponent<TMPro.TextMeshProUGUI>().text;
    }

    protected static string SpriteOf(string name)
    {
        return GameObject.Find(name).GetComponent<Image>().sprite.name;
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Do(command);
        }
    }

    protected static void Own(PowerupType powerup)
    {
        Data.powerupStateDict[powerup] = PowerupState.bought;
        Data.selectedPowerup = (int)powerup;
    }

    protected static void StartRun()
    {
        Data.tutorialShown = true;
        Do("click StartButton", "wait 0.1");
    }

    protected static GameObject[] Projectiles()
    {
        return GameObject.FindGameObjectsWithTag("Projectile").Concat(GameObject.FindGameObjectsWithTag("ProjectileSoft")).ToArray();
    }

    // plays frame by frame until the condition holds, at most the given seconds
    protected static void Until(Func<bool> condition, float seconds = 10)
    {
        // The condition is checked before each step, so with the default 10 seconds about 500
        // steps of 0.02 run before the assert fails.
        for (float t = 0; !condition(); t += 0.02f)
        {
            Assert.True(t < seconds, "waited in vain");
            Do("wait 0.02");
        }
    }

    // a throw of that name comes within the distance of the guard; the other fighter does not throw
    protected static GameObject Incoming(string name, float distance)
    {
        foreach (enemyBasic fighter in GameObject.FindObjectsOfType<enemyBasic>())
        {
            if (fighter.projectile.name != name)
            {
                fighter.stop();
            }
        }
        GameObject found = null;
        // Instantiated copies carry the (Clone) suffix; distance is the absolute x, so it is
        // measured from x = 0.
        Until(() => (found = Projectiles().FirstOrDefault(p => p.name == name + "(Clone)" && Math.Abs(p.transform.position.x) < distance)) != null);
        return found;
    }

    protected static void Die()
    {
        StartRun();
        Until(() => Guard.isDeath());
    }
}
