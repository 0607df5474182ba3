/*
 * Builds by hand the scene of game objects and states that the game scripts expect, then drives it
 * the way the engine loop would. The constructor creates every object through Add, which records
 * it in objects. Start and Frame then send Awake, Start and Update by message to each recorded
 * object, in creation order. Touch turns a world point into a screen position and sets the input
 * flags for one press frame and one release frame, which DNStateManager's Update reads. The data
 * path, frame time and input are static engine values, shared with the scripts through the
 * UnityEngine classes.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: the farm scene as the scene file would hold it, with the fields the
/// inspector would set, and the frames that the engine would run.
/// </summary>
public class FarmScene
{
    /// <summary>
    /// Every object made through Add, in creation order. Send walks this list, so an object made
    /// any other way would get no Awake, Start or Update.
    /// </summary>
    public readonly List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// The upgrade stages found on MetaGameState, in the order GetFields returned their fields.
    /// Program prints the names of the active ones.
    /// </summary>
    public readonly List<GameObject> farmObjects = new List<GameObject>();
    public DNStateManager manager;
    public MetaGameState farm;
    public NewMetaState popup;
    public Upgrades upgrades;

    public FarmScene(string dataPath)
    {
        // Set first, because GameData builds its save path from this value when it first loads.
        Application.persistentDataPath = dataPath;

        farm = Add("MetaGameState", null).AddComponent<MetaGameState>();
        // Each public GameObject field of MetaGameState whose name starts with "upgrade" gets a
        // child object of that name, so the farm state finds its stages filled in as the inspector
        // would leave them.
        foreach (FieldInfo field in typeof(MetaGameState).GetFields())
        {
            if (field.FieldType == typeof(GameObject) && field.Name.StartsWith("upgrade"))
            {
                GameObject farmObject = Add(field.Name, farm.transform);
                farmObjects.Add(farmObject);
                field.SetValue(farm, farmObject);
            }
        }
        farm.buttonUpgrade = Button<DNFlatButton>("ButtonUpgrade", farm.transform, new Vector3(0, -3));
        farm.buttonUpgradeLocked = Add("ButtonUpgradeLocked", farm.transform);
        farm.starsTogoLabel = Add("StarsTogo", farm.buttonUpgradeLocked.transform).AddComponent<Text>();

        PlayState play = Add("PlayState", null).AddComponent<PlayState>();

        popup = Add("NewMetaState", null).AddComponent<NewMetaState>();
        popup.buttonClose = Button<DNButtonUpDownIcon>("ButtonClose", popup.transform, new Vector3(2, 3));
        popup.buttonUpgrade = Button<DNButtonUpDownColoredSprite>("ButtonUpgrade", popup.transform, new Vector3(0, -2));

        PauseToMainMenuTransitionState transition = Add("PauseToMainMenuTransitionState", null).AddComponent<PauseToMainMenuTransitionState>();

        manager = Add("StateManager", null).AddComponent<DNStateManager>();
        // PushState finds a state only in this array, matching by type, so a state left out here
        // can never be pushed.
        manager.states = new DNGameState[] { farm, play, popup, transition };
        // Every state starts hidden; PushState shows one when it goes on the stack.
        foreach (DNGameState state in manager.states)
        {
            state.gameObject.SetActive(false);
        }

        upgrades = Add("Upgrades", null).AddComponent<Upgrades>();
        // Each of the five upgrade tracks gets the same three levels: a first level with no price,
        // then one costing 50 stars, then one costing 10 medals.
        foreach (List<Upgrades.UpgradeLevel> levels in new[] { upgrades.armorLevels, upgrades.healthLevels, upgrades.aimLevels, upgrades.starsLevels, upgrades.quiversLevels })
        {
            levels.Add(new Upgrades.UpgradeLevel { value = 1, shownValue = 1 });
            levels.Add(new Upgrades.UpgradeLevel { value = 2, shownValue = 2, price = 50, currency = Currency.STARS });
            levels.Add(new Upgrades.UpgradeLevel { value = 3, shownValue = 3, price = 10, currency = Currency.MEDALS });
        }
        upgrades.upgradeForAdsPeriodHours = 24;
        upgrades.gamesCountToUpgradeForAds = 3;

        // These get Awake from Start like the rest; DNSoundManager needs it to set the instance
        // that buttons play their click sound through.
        Add("AppsFlyerAnalytics", null).AddComponent<AppsFlyerAnalytics>();
        Add("SoundManager", null).AddComponent<DNSoundManager>();
    }

    /// <summary>
    /// Makes a named object under parent (null for a root object) and records it so that Send
    /// reaches it.
    /// </summary>
    GameObject Add(string name, Transform parent)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        objects.Add(gameObject);
        return gameObject;
    }

    /// <summary>
    /// Places a button at a world position with a 2 by 1 sprite, the box its hit test uses. For
    /// example, at (0, -3) it answers touches with x in (-1, 1) and y in (-3.5, -2.5).
    /// </summary>
    T Button<T>(string name, Transform parent, Vector3 position) where T : DNButtonBase, new()
    {
        GameObject button = Add(name, parent);
        button.transform.position = position;
        button.AddComponent<SpriteRenderer>().size = new Vector3(2, 1);
        return button.AddComponent<T>();
    }

    /// <summary>
    /// Awake goes to every object before any object gets Start, as in the engine, so instances set
    /// in Awake already exist during Start.
    /// </summary>
    public void Start()
    {
        Send("Awake");
        Send("Start");
    }

    void Send(string message)
    {
        foreach (GameObject gameObject in objects)
        {
            gameObject.SendMessage(message);
        }
    }

    public void Frame(float dt)
    {
        Time.deltaTime = dt;
        Send("Update");
        // The press and release flags are cleared after Update, so each lasts exactly one frame
        // and a touch is seen only once.
        Input.mouseButtonDown = Input.mouseButtonUp = false;
    }

    public void Frames(float seconds)
    {
        // Runs at 10 frames per second, rounded: 0.2 s gives 2 frames, 0.3 s gives 3, and 1.6 s
        // gives 16.
        for (int i = (int)System.Math.Round(seconds * 10); i > 0; i--)
        {
            Frame(0.1f);
        }
    }

    /// <summary>A finger down and up at a point of the world, one frame each.</summary>
    public void Touch(Vector3 world)
    {
        // k is world units per pixel, 10/1920 with orthographic size 5. The point is scaled by it
        // and offset from the screen centre, the inverse of Camera.ScreenToWorldPoint.
        float k = Camera.main.orthographicSize * 2 / Screen.height;
        Input.mousePosition = new Vector3(world.x / k + Screen.width / 2f, world.y / k + Screen.height / 2f);
        Input.mouseButtonDown = true;
        Frame(0.02f);
        Input.mouseButtonUp = true;
        Frame(0.02f);
    }

    public string TopState()
    {
        // The last element of the list is the top of the stack; an empty stack throws here.
        return manager.stack[manager.stack.Count - 1].GetType().Name;
    }
}
