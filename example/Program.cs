/*
 * Builds a whole game scene in code, wires every component field by hand, and then drives the game
 * from console input one line at a time. Build must run before any command: it resets the frame
 * loop, points saved data at a folder, and activates the scene only once every reference is set.
 * Do turns each command into a simulated press, button click or key press, followed by Wait, which
 * advances time in fixed 0.02-second frames through Loop.Frame. Screen prints what lies in view
 * and uses InView to drop anything placed outside the visible area.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

// The host's part: builds in code the scene that Unity would load, runs the frame loop at
// 50 frames a second and reads typed commands: tap [x y], hold SECONDS, wait SECONDS,
// click NAME, back, screen. Saved data goes to the folder named by SATPAM_DATA (default: here).
public class Program
{
    /// <summary>
    /// Length of one simulated frame in seconds. Wait steps by it, and tap, click and back each add
    /// one frame so that their effects show before the next command.
    /// </summary>
    const float frame = 0.02f;
    const string usage = "commands: tap [x y], hold SECONDS, wait SECONDS, click NAME, back, screen";
    /// <summary>
    /// Root of the built hierarchy, set by Build. Obj hangs every object that has no explicit
    /// parent under it, so Build assigns it before the first Obj call.
    /// </summary>
    static GameObject scene;

    public static void Main(string[] args)
    {
        // With the variable unset, saved data is read and written in the current directory.
        Build(Environment.GetEnvironmentVariable("SATPAM_DATA") ?? ".");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A missing argument raises IndexOutOfRangeException, for example "wait" alone, which
            // reads words[1]. A word that is not a number raises FormatException. Both print the
            // usage line and the loop goes on, while any other exception ends Main.
            try
            {
                Do(line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine(usage);
            }
        }
    }

    public static void Do(string command)
    {
        // Empty entries are removed, so several spaces can separate words, and a blank line yields
        // no words and is ignored.
        string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "tap":
            case "hold":
                // Coordinates are used only when two more words follow the command. "tap 10 20"
                // presses at (10, 20, 0), and a bare "tap" presses at the origin.
                Vector3 point = words.Length > 2 ? new Vector3(Number(words[1]), Number(words[2]), 0) : Vector3.zero;
                // A tap holds for one frame, so press, one frame, release and one more frame make
                // a tap advance two frames in all. "hold 0.5" keeps the press down for 25 frames
                // before releasing.
                float seconds = words[0] == "hold" ? Number(words[1]) : frame;
                Input.Press(point);
                Wait(seconds);
                Input.Release();
                Wait(frame);
                break;
            case "wait":
                Wait(Number(words[1]));
                break;
            case "click":
                // Find matches by object name, so the argument is the name Build gave, such as
                // StartButton. An object without a Button component is reported the same as a
                // missing one.
                GameObject target = GameObject.Find(words[1]);
                Button button = target != null ? target.GetComponent<Button>() : null;
                if (button == null)
                {
                    Console.WriteLine("no button " + words[1] + " on the screen");
                    return;
                }
                // Invoking onClick runs the button's listeners directly without pointer input, and
                // the following frame lets their effects run.
                button.onClick.Invoke();
                Wait(frame);
                break;
            case "back":
                // Escape is the key GameControllerScript.Update checks before it runs the newest
                // back-key action.
                Input.PressKey(KeyCode.Escape);
                Wait(frame);
                break;
            case "screen":
                Screen();
                break;
            default:
                Console.WriteLine(usage);
                break;
        }
    }

    static float Number(string word)
    {
        // Invariant culture reads "0.5" with a dot as the decimal separator whatever the machine's
        // locale. Anything unparsable throws FormatException, which Main catches.
        return float.Parse(word, NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    static void Wait(float seconds)
    {
        // Steps frame by frame while time remains, and the 0.001 margin absorbs rounding in the
        // running float total so that whole multiples of a frame gain no extra step. Wait(0.1)
        // runs 5 frames, Wait(0.02) runs one, and zero or a negative value runs none.
        for (float t = 0; t < seconds - 0.001f; t += frame)
        {
            Loop.Frame(frame);
        }
    }

    // what a player would read: the active texts and buttons in view, and where things are
    static void Screen()
    {
        // A behaviour can pass more than one of the tests below, so one object may print several
        // lines.
        foreach (Behaviour b in UnityEngine.Object.FindObjectsOfType<Behaviour>())
        {
            if (!InView(b.transform))
            {
                continue;
            }
            if (b is Text || b is TextMeshProUGUI)
            {
                Console.WriteLine(b.name + ": " + (b is Text ? ((Text)b).text : ((TextMeshProUGUI)b).text));
            }
            // Images on buttons are skipped here because the Button test prints them as [name].
            // Other images print their sprite's name, or "shade" and the alpha when no sprite is
            // set, so the dark layer's clear fade prints "shade 0".
            if (b is Image && b.GetComponent<Button>() == null)
            {
                Console.WriteLine(b.name + ": " + (((Image)b).sprite != null ? ((Image)b).sprite.name : "shade " + ((Image)b).color.a));
            }
            if (b is Button)
            {
                Console.WriteLine("[" + b.name + "]");
            }
            // Game actors print their position rounded to whole units. Only an object carrying
            // playerScript can add the barrier note, and only while its parBarrier is active.
            if (b is tk2dSprite || b is enemyBasic || b is pandaScript || b is particleScript || b is particle2DtkScript)
            {
                playerScript player = b.GetComponent<playerScript>();
                Console.WriteLine(b.name + " at " + Math.Round(b.transform.position.x) + " " + Math.Round(b.transform.position.y) + (player != null && player.parBarrier.activeSelf ? " behind a barrier" : ""));
            }
        }
        // Projectiles are found by tag, because Projectile gives them only a collider, a Rigidbody
        // and, for VolleyBall, a volleyScript.
        foreach (string tag in new[] { "Projectile", "ProjectileSoft" })
        {
            foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
            {
                Console.WriteLine(go.name + " at " + Math.Round(go.transform.position.x) + " " + Math.Round(go.transform.position.y));
            }
        }
    }

    static bool InView(Transform t)
    {
        // Checks the object and every ancestor, so anything beyond 400 horizontally or 240
        // vertically hides itself and its children. Squid at x -500 is never listed, and the share
        // panel at y -400 hides its buttons while it stays there.
        for (; t != null; t = t.parent)
        {
            if (Math.Abs(t.position.x) > 400 || Math.Abs(t.position.y) > 240)
            {
                return false;
            }
        }
        return true;
    }

    public static void Build(string dataFolder)
    {
        // The folder is set before Reload so that saved data is read from dataFolder and not from
        // the previous location.
        Loop.Clear();
        PlayerPrefs.folder = dataFolder;
        PlayerPrefs.Reload();
        scene = new GameObject("Scene");
        // The root stays inactive while it is assembled, so components' Awake and Start, which
        // read fields such as fighters, background and coinTexts, run only after the root is
        // activated at the end.
        scene.SetActive(false);

        // At z -10 the camera faces the z 0 plane, where Obj places every object.
        Obj("Main Camera", null, 0, 0, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        GameObject controller = Obj("GameController", null, 0, 0, "GameController");
        GameControllerScript game = controller.AddComponent<GameControllerScript>();
        UIManager ui = controller.AddComponent<UIManager>();
        game.uiManager = ui;
        game.adManager = controller.AddComponent<AdsScript>();
        controller.AddComponent<IAPManager>();
        ui.audioSource = controller.AddComponent<AudioSource>();
        ui.clickSound = new AudioClip { name = "click" };
        ui.negativeSound = new AudioClip { name = "negative" };
        game.background = Add<Image>("Background", null);

        // The ground is 800 wide, which matches the ±400 horizontal range InView treats as
        // visible.
        Obj("Ground", null, 0, -126.9f, "Ground").AddComponent<BoxCollider>().size = new Vector3(800, 20, 10);
        Anim(Obj("Shadow", null, 0, -110, "Shadow"), "shadow_idle", "shadow_mengecil", "shadow_membesar");
        Obj("Squid", null, -500, -44, "Squid");
        Obj("Panda", null, -375, 100).AddComponent<pandaScript>();

        // the guard
        GameObject satpam = Obj("Satpam", null, 0, -60.9f);
        satpam.AddComponent<Rigidbody>();
        satpam.AddComponent<tk2dSprite>();
        Anim(satpam, "satpam_idle", "satpam_jump", "satpam_fly2", "satpam_mokad");
        playerAudioScript sounds = satpam.AddComponent<playerAudioScript>();
        satpam.AddComponent<AudioSource>();
        // Every public field declared on playerAudioScript gets a value. Float fields become 1,
        // and the rest get an AudioClip named after the field with "Sound" cut out, so a field
        // named jumpSound would get a clip named jump.
        foreach (FieldInfo field in typeof(playerAudioScript).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            field.SetValue(sounds, field.FieldType == typeof(float) ? (object)1f : new AudioClip { name = field.Name.Replace("Sound", "") });
        }
        playerScript player = satpam.AddComponent<playerScript>();
        game.player = player;
        // Tuning values for the guard. The hit collider set below is wider than the main one, 60
        // by 50 against 30 by 40.
        player.jump_power = 600;
        player.gravityspd = 30;
        player.gravitylimit = 900;
        player.maincollider = satpam.AddComponent<BoxCollider>();
        player.maincollider.size = new Vector3(30, 40, 10);
        player.hitcollider = satpam.AddComponent<BoxCollider>();
        player.hitcollider.size = new Vector3(60, 50, 10);
        player.parBarrier = Obj("Barrier", null, 0, -60.9f);
        player.ghost = Obj("Ghost", null, 0, -20);
        Anim(player.ghost, "satpam_ghost");
        player.smoke = Obj("Smoke", null, 0, -60.9f);
        Anim(player.smoke, "par_smoke");
        // Ghost and smoke exist from the start but stay hidden.
        player.ghost.SetActive(false);
        player.smoke.SetActive(false);
        player.particlea = GameObject.CreatePrefab("ParticleA").transform;
        player.particlea.gameObject.AddComponent<ParticleSystem>().duration = 0.5f;
        player.particlea.gameObject.AddComponent<particleScript>();
        player.parImpactMea = Effect("ImpactMea").transform;
        player.parImpactBertha = Effect("ImpactBertha").transform;
        player.parImpactBiu = Effect("ImpactBiu").transform;
        player.parImpactDuo = Effect("ImpactDuo").transform;
        player.coinprefab = Effect("Coin");

        // the fighters, in the order of CharacterType
        game.fighters = new GameObject[]
        {
            Fighter("mea", "bertha", -250, Projectile("Pillow", "ProjectileSoft")),
            Fighter("bertha", "mea", -250, Projectile("VolleyBall", "ProjectileSoft")),
            Fighter("biu", "cebol", 250, Projectile("Knife", "Projectile")),
            Fighter("cebol", "biu", 250, Projectile("Sandal", "ProjectileSoft"))
        };
        // The laser is tagged Projectile and has a 300 by 20 collider. addSP places copies 150 to
        // the right of the left fighter.
        game.laserprefab = GameObject.CreatePrefab("Laser");
        game.laserprefab.tag = "Projectile";
        game.laserprefab.AddComponent<BoxCollider>().size = new Vector3(300, 20, 10);
        game.laserprefab.AddComponent<laserScript>();
        // addSP turns cutinleft on for the super move, and GameControllerScript.Update turns it
        // off once the laser is gone.
        ui.cutinleft = Obj("CutinLeft", null, -200, 100);
        ui.cutinleft.AddComponent<tk2dSprite>().spriteId = 97;
        ui.cutinright = Obj("CutinRight", null, 200, 100);
        ui.cutinright.AddComponent<tk2dSprite>().spriteId = 108;
        ui.cutinleft.SetActive(false);
        ui.cutinright.SetActive(false);

        // the interface: heads-up texts, title, game over
        game.scoreText = Txt("Score", null, "0");
        // The coin counter's transform is also handed to the shop popup as coinHUD.
        GameObject coinCounter = Ui("CoinCounter", null);
        coinCounter.AddComponent<UICointController>().plusButton = Btn("CoinPlus", coinCounter);
        // updateCoin writes the saved coin total into every Text in this array, which here holds
        // one.
        game.coinTexts = new Text[] { Txt("Coins", coinCounter, "") };
        ui.titlePanel = Ui("Title", null);
        Txt("TitleText", ui.titlePanel, "SATPAM: guard the gate!");
        ui.startButton = Btn("StartButton", ui.titlePanel);
        ui.titleShopButton = Btn("ShopButton", ui.titlePanel);
        ui.soundButton = Btn("SoundButton", ui.titlePanel);
        ui.gameOverPanel = Ui("GameOver", null);
        Txt("GameOverText", ui.gameOverPanel, "GAME OVER");
        ui.gameOverScoreText = Txt("GameOverScore", ui.gameOverPanel, "");
        ui.gameOverHighScoreText = Txt("GameOverBest", ui.gameOverPanel, "");
        ui.retryButton = Btn("RetryButton", ui.gameOverPanel);
        ui.gameOverShopButton = Btn("GameOverShopButton", ui.gameOverPanel);
        // The panel starts at y -400, outside the range InView allows, and targetShowPosition
        // gives it a second position at (0, -150).
        GameObject share = Ui("SharePanel", ui.gameOverPanel, 0, -400);
        ui.uiGlobalShare = share.AddComponent<UIGlobalShareScript>();
        ui.uiGlobalShare.targetShowPosition = new Vector2(0, -150);
        ui.uiGlobalShare.shareButton = Btn("ShareButton", share);
        ui.uiGlobalShare.closeButton = Btn("ShareCloseButton", share);
        // The panel is hidden until shown, and the shops, popups, tutorial and layers below follow
        // the same build-then-hide pattern.
        ui.gameOverPanel.SetActive(false);

        // the shop
        GameObject shop = Ui("Shop", null);
        UIShopManager shopManager = shop.AddComponent<UIShopManager>();
        ui.uiShopManager = shopManager;
        shopManager.vsButton = Btn("VSButton", shop);
        shopManager.closeButton = Btn("ShopCloseButton", shop);
        shopManager.characterShopButton = Btn("CharacterShopButton", shop);
        shopManager.backgroundAndPowerupShopButton = Btn("PowerupShopButton", shop);
        GameObject page = Ui("PowerupPage", shop);
        UIShopPowerupAndBackgroundManager powerups = page.AddComponent<UIShopPowerupAndBackgroundManager>();
        shopManager.uiShopPowerupAndBackgroundManager = powerups;
        // The array is sized 3 to match PowerupType, and each button is stored at its enum value.
        // Each button is named after its type and gets a price text, such as shieldPrice.
        powerups.powerupButtonList = new UIShopPowerupButtonController[3];
        foreach (PowerupType type in Enum.GetValues(typeof(PowerupType)))
        {
            UIShopPowerupButtonController button = ShopButton<UIShopPowerupButtonController>(type.ToString(), page);
            button.priceText = Txt(type + "Price", button.gameObject, "");
            powerups.powerupButtonList[(int)type] = button;
        }
        powerups.powerupDescText = Txt("PowerupDesc", page, "");
        powerups.powerupBuyButton = Btn("BuyButton", page);
        powerups.powerupUnlockButton = Btn("UnlockButton", page);
        powerups.powerupArrowSelected = Add<Image>("PowerupArrow", page);
        powerups.uiBackground = Add<Image>("ShopBackground", page);
        // Background buttons follow the same rule, with city, beach and night stored at 0, 1 and
        // 2.
        powerups.backgroundButtonList = new UIShopBackgroundButtonController[3];
        foreach (BackgroundType type in Enum.GetValues(typeof(BackgroundType)))
        {
            powerups.backgroundButtonList[(int)type] = ShopButton<UIShopBackgroundButtonController>(type.ToString(), page);
        }
        page = Ui("CharacterPage", shop);
        UIShopCharacterManager characters = page.AddComponent<UIShopCharacterManager>();
        shopManager.uiShopCharacterManager = characters;
        // CharacterButton capitalises the first letter, so these buttons are clicked as Mea,
        // Bertha, Biu and Cebol.
        characters.charMeaButton = CharacterButton(CharacterType.mea, page);
        characters.charBerthaButton = CharacterButton(CharacterType.bertha, page);
        characters.charBiuButton = CharacterButton(CharacterType.biu, page);
        characters.charCebolButton = CharacterButton(CharacterType.cebol, page);
        characters.charLeftAnimated = Anim(Ui("CharLeft", page));
        characters.charRightAnimated = Anim(Ui("CharRight", page));
        // The portraits are the only images given an x offset: -200 on the left and 240 on the
        // right.
        characters.charPortraitLeft = Add<Image>("PortraitLeft", page, -200);
        characters.charPortraitRight = Add<Image>("PortraitRight", page, 240);
        characters.charNameLeft = Add<Image>("NameLeft", page);
        characters.charNameRight = Add<Image>("NameRight", page);
        shop.SetActive(false);

        GameObject gemShop = Ui("GemShop", null);
        ui.uiShopGemManager = gemShop.AddComponent<UIShopGemManager>();
        ui.uiShopGemManager.closeButton = Btn("GemCloseButton", gemShop);
        UIShopGemButtonController gemPack = ShopButton<UIShopGemButtonController>("GemPack", gemShop);
        // The gem button offers 500 gems at 0.99, the same amount IAPManager.gemPackCoins gives by
        // default.
        gemPack.numGem = 500;
        gemPack.price = 0.99f;
        gemPack.numGemText = Txt("GemPackCoins", gemShop, "");
        gemPack.priceText = Txt("GemPackPrice", gemShop, "");
        ui.uiShopGemManager.gemButtonList = new UIShopGemButtonController[] { gemPack };
        gemShop.SetActive(false);

        // popups, tutorial, dark layer, achievement
        GameObject popup = Ui("ShopPopup", null);
        ui.uiShopPopup = popup.AddComponent<UIShopPopup>();
        ui.uiShopPopup.descText = Add<TextMeshProUGUI>("PopupDesc", popup);
        ui.uiShopPopup.orText = Add<TextMeshProUGUI>("PopupOr", popup);
        ui.uiShopPopup.priceText = Add<TextMeshProUGUI>("PopupPrice", popup);
        ui.uiShopPopup.okButton = Btn("PopupOkButton", popup);
        ui.uiShopPopup.cancelButton = Btn("PopupCancelButton", popup);
        ui.uiShopPopup.coinHUD = (RectTransform)coinCounter.transform;
        popup.SetActive(false);

        GameObject resume = Ui("ResumePopup", null);
        UIGameOverResumePopUpScript resumePopup = resume.AddComponent<UIGameOverResumePopUpScript>();
        ui.gameOverResumePopup = resumePopup;
        GameObject container = Ui("ResumeContainer", resume);
        // container is a non-public instance field, so it is set by reflection. GetField finds it
        // only under this exact name.
        typeof(UIGameOverResumePopUpScript).GetField("container", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(resumePopup, container);
        resumePopup.highScoreText = Txt("ResumeBest", container, "");
        resumePopup.yesButton = Btn("ResumeYesButton", container);
        resumePopup.noButton = Btn("ResumeNoButton", container);
        resume.SetActive(false);

        GameObject tutorial = Ui("Tutorial", null);
        tutorial.AddComponent<Image>();
        ui.tutorial = tutorial.AddComponent<TutorialController>();
        // The tutorial has three pages in order: jump, spin kick and deflect.
        ui.tutorial.tutorial_img = new Sprite[] { Library.Placeholder("tutorial_jump"), Library.Placeholder("tutorial_spinkick"), Library.Placeholder("tutorial_deflect") };
        ui.tutorial.prevBtn = Btn("TutorialPrev", tutorial);
        ui.tutorial.nextBtn = Btn("TutorialNext", tutorial);
        ui.tutorial.closeBtn = Btn("TutorialClose", tutorial);
        tutorial.SetActive(false);

        GameObject darkLayer = Ui("DarkLayer", null);
        ui.darkLayer = darkLayer.AddComponent<DarkLayerController>();
        ui.darkLayer.layerFade = Add<Image>("DarkFade", darkLayer);
        // The fade layer starts fully transparent, and darkenBG later fades it in through
        // ShowFade.
        ui.darkLayer.layerFade.color = Color.clear;
        ui.darkLayer.layerSlide = Add<Image>("DarkSlide", darkLayer);
        ui.darkLayer.layerFade.gameObject.SetActive(false);
        ui.darkLayer.layerSlide.gameObject.SetActive(false);

        GameObject achievement = Ui("Achievement", null);
        ui.achievementText = achievement.AddComponent<UIAchievementText>();
        ui.achievementText.text = Txt("AchievementText", achievement, "");
        ui.achievementText.closeBtn = Btn("AchievementClose", achievement);
        achievement.SetActive(false);

        // Activating the root last lets every component start with its references already filled,
        // and one frame then runs before the first command is read.
        scene.SetActive(true);
        Loop.Frame(frame);
    }

    static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, string tag = null)
    {
        GameObject go = new GameObject(name);
        // With no parent given, objects hang under scene. Position is set after parenting, so x
        // and y are world coordinates and not offsets from the parent.
        go.transform.SetParent((parent ?? scene).transform);
        go.transform.position = new Vector3(x, y, 0);
        if (tag != null)
        {
            // A null tag leaves the object's default tag in place.
            go.tag = tag;
        }
        return go;
    }

    static GameObject Ui(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject go = Obj(name, parent, x, y);
        go.AddComponent<RectTransform>();
        return go;
    }

    /// <summary>
    /// x is the only offset accepted here, and y stays 0.
    /// </summary>
    static T Add<T>(string name, GameObject parent, float x = 0) where T : Component, new()
    {
        return Ui(name, parent, x).AddComponent<T>();
    }

    static Text Txt(string name, GameObject parent, string text)
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    static Button Btn(string name, GameObject parent)
    {
        // The Image is added before the Button, so the button has a graphic on the same object.
        GameObject go = Ui(name, parent);
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    static T ShopButton<T>(string name, GameObject parent) where T : UIShopButtonController, new()
    {
        Button button = Btn(name, parent);
        // The controller and its Button live on one object, and controller.button links them.
        T controller = button.gameObject.AddComponent<T>();
        controller.button = button;
        return controller;
    }

    static UIShopCharacterButtonController CharacterButton(CharacterType type, GameObject parent)
    {
        // "mea" becomes "Mea": the first letter is upper-cased and the rest is kept.
        UIShopCharacterButtonController button = ShopButton<UIShopCharacterButtonController>(char.ToUpper(type.ToString()[0]) + type.ToString().Substring(1), parent);
        button.characterType = type;
        return button;
    }

    // placeholder clips: a name, a frame count, a rate; looping unless one-shot
    static tk2dSpriteAnimator Anim(GameObject go, params string[] clips)
    {
        tk2dSpriteAnimator anim = go.AddComponent<tk2dSpriteAnimator>();
        // Every clip passed in gets 6 frames at rate 12 and loops.
        anim.clips = Array.ConvertAll(clips, name => new tk2dSpriteAnimationClip(name, 6, 12, true));
        return anim;
    }

    static GameObject Effect(string name)
    {
        GameObject effect = GameObject.CreatePrefab(name);
        // Each effect gets a single one-shot clip of 5 frames at rate 20, named like the effect,
        // plus a particle2DtkScript.
        effect.AddComponent<tk2dSpriteAnimator>().clips = new[] { new tk2dSpriteAnimationClip(name, 5, 20, false) };
        effect.AddComponent<particle2DtkScript>();
        return effect;
    }

    static GameObject Projectile(string name, string tag)
    {
        GameObject projectile = GameObject.CreatePrefab(name);
        projectile.tag = tag;
        // Every projectile gets a 20 by 20 collider and a Rigidbody, and only VolleyBall also gets
        // volleyScript.
        projectile.AddComponent<BoxCollider>().size = new Vector3(20, 20, 10);
        projectile.AddComponent<Rigidbody>();
        if (name == "VolleyBall")
        {
            projectile.AddComponent<volleyScript>();
        }
        return projectile;
    }

    static GameObject Fighter(string name, string pair, float x, GameObject projectile)
    {
        // Fighters stand at the guard's height of -60.9 and are tagged Enemy. x -250 places mea
        // and bertha on the left and 250 places biu and cebol on the right, matching getEnemyLeft
        // and getEnemyRight.
        GameObject fighter = Obj(name, null, x, -60.9f, "Enemy");
        Anim(fighter, name + "_idle");
        enemyBasic enemy = fighter.AddComponent<enemyBasic>();
        enemy.enemyName = name;
        enemy.pairName = pair;
        enemy.projectile = projectile;
        // Every fighter gets the same projectile speed of 250, throwmin 1.5 and throwmax 3.
        enemy.projectilespd = 250;
        enemy.throwmin = 1.5f;
        enemy.throwmax = 3f;
        return fighter;
    }
}
