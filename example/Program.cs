// The start: does the host's part that Unity does for the game. It builds each race level when it
// loads, runs the frames, and hands on the player's typed actions, one a line from standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The console host: it stands in for the Unity editor and player by building the race scenes and
/// turning text lines into input, contacts and frames.
/// </summary>
public static class Program
{
    /// <summary>
    /// Printed for an empty or unknown line, and for any line whose guard fails, such as a value
    /// that does not parse or a click outside a race level.
    /// </summary>
    public const string Usage = @"actions, one a line:
  axis Vertical 1      set an input axis (Horizontal, Vertical)
  hold Space           hold a key; release Space lets go
  press Escape         key down for the next frame
  click Pause          a UI button's click
  hit Bounds           the car touches the named object
  leave Container      that contact ends
  enter CheckPoint1    the car goes into the named trigger
  wait 2.5             run frames of 0.02 s for that long
  show                 level, Score, chances, nitro, active menus, car, front wheel, volume, best time, coins";

    /// <summary>
    /// Show reads activeInHierarchy on whatever Find returns for each of these names, so each one
    /// must be an object that Build makes. All six are made in both race levels.
    /// </summary>
    static readonly string[] Menus = { "PauseMenu", "ResumeMenu", "GameEndMenu", "FinishMenu", "EndMenu", "HUD" };

    public static void Main()
    {
        // Start runs before the first line is read, so the first action already meets a built
        // Level1.
        Start();
        string line;
        // Reads until standard input ends. Each line is handled completely, including any frames
        // it runs, before the next is read.
        while ((line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    public static void Start()
    {
        // Without this, float.TryParse and the F2 formats in Show would follow the machine's
        // locale, and a line such as "wait 2.5" could fail to parse.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // This order fixes the indices that Application.LoadLevel(int) and loadedLevel use:
        // splashscreen 0, Level1 1, Level2 2, UpGradeLevel 3.
        SceneManager.buildList = new[] { "splashscreen", "Level1", "Level2", "UpGradeLevel" };
        SceneManager.onLoad = Build;
        // This only requests the load. The frame below applies it at its end by clearing the
        // objects and calling Build, and it takes zero time, so the level clock stays at 0. Awake
        // and Start run at the start of the next frame, the first one a wait runs.
        Application.LoadLevel("Level1");
        Engine.Frame(0);
    }

    public static void Do(string line)
    {
        // Empty entries are dropped, so repeated spaces are ignored. An empty line leaves no words
        // and falls to the default case.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string action = word.Length > 0 ? word[0] : "", name = word.Length > 1 ? word[1] : "";
        float value;
        KeyCode key;
        GameObject canvas = Engine.Find("Canvas");
        switch (action)
        {
            case "axis" when word.Length > 2 && float.TryParse(word[2], out value): Input.axes[name] = value; break;
            case "hold" when Enum.TryParse(name, out key): Input.held.Add(key); break;
            case "release" when Enum.TryParse(name, out key): Input.held.Remove(key); break;
            // Engine.Frame clears the down keys after LateUpdate, so a press is seen only during
            // the next frame that runs.
            case "press" when Enum.TryParse(name, out key): Input.down.Add(key); break;
            // Only race levels build a Canvas. In other scenes a click falls through to the usage
            // text.
            case "click" when canvas != null: canvas.GetComponent<Ace_IngameUiControl>().OnbuttonClick(name); break;
            case "hit": Contact(name, "OnCollisionEnter"); break;
            case "leave": Contact(name, "OnCollisionExit"); break;
            case "enter": Contact(name, "OnTriggerEnter"); break;
            case "wait" when float.TryParse(name, out value):
                // The count is rounded to the nearest whole frame. For example, 2.5 s gives 125
                // frames of 0.02 s, and 0.01 s gives 0.5, which rounds to even and runs none.
                for (int frame = 0; frame < Math.Round(value / 0.02f); frame++)
                {
                    Engine.Frame(0.02f);
                }
                break;
            case "show": Console.WriteLine(Show()); break;
            default: Console.WriteLine(Usage); break;
        }
    }

    // Unity's physics would send these; a disabled collider takes no contact.
    static void Contact(string name, string message)
    {
        // Find returns the first object with that name, so a name is expected to be unique in the
        // scene.
        GameObject car = Engine.Find("Car"), other = Engine.Find(name);
        // Objects with no Collider, such as DropPoint or the menus, count as not found, just like
        // names that are absent.
        Collider collider = other == null ? null : other.GetComponent<Collider>();
        if (car == null || collider == null)
        {
            Console.WriteLine("nothing here is named " + name);
        }
        else if (collider.enabled && message == "OnTriggerEnter")
        {
            // Both sides of a trigger are told. The car gets the named trigger's collider, and the
            // named object gets the car's CarBody collider.
            car.SendMessage(message, collider);
            other.SendMessage(message, Engine.Find("CarBody").GetComponent<Collider>());
        }
        else if (collider.enabled)
        {
            // A collision goes to the car only, wrapped in a Collision whose collider is the named
            // one.
            car.SendMessage(message, new Collision { collider = collider });
        }
    }

    public static string Show()
    {
        string level = Application.loadedLevelName;
        GameObject canvas = Engine.Find("Canvas");
        if (canvas == null)
        {
            // Outside a race level only the scene name is reported.
            return level;
        }
        Ace_IngameUiControl ui = canvas.GetComponent<Ace_IngameUiControl>();
        Car car = Engine.Find("Car").GetComponent<Car>();
        Vector3 at = car.transform.position;
        // This is the velocity along the car's facing, so it is signed. Facing +z with velocity
        // (0, 0, 5) gives 5, and moving backwards gives a negative value.
        float speed = Vector3.Dot(car.m_rigidBody.velocity, car.transform.forward);
        // wheelColliders[0] is the front-left wheel, as Build fills them. A level with no stored
        // best time shows 0.
        return $"{level} | Score {ui.Score.text} | chances {ui.chances.text} | nitro {ui.NitrousBar.fillAmount:F2}"
            + $" | menus {string.Join(",", Array.FindAll(Menus, menu => Engine.Find(menu).activeInHierarchy))}"
            + $" | car ({at.x:F2}, {at.y:F2}, {at.z:F2}) speed {speed:F2} | front torque {car.wheelColliders[0].motorTorque:F1}"
            + $" steer {car.wheelColliders[0].steerAngle:F1} | volume {AudioListener.volume} | best {PlayerPrefs.GetFloat(level + "_BestTime"):F2}"
            + $" | coins {PlayerPrefs.GetInt("TotalCoins")}";
    }

    static GameObject Make(string name, Transform parent, float x, float y, float z)
    {
        // The GameObject constructor registers the object in Engine.objects, so it becomes part of
        // the scene at once.
        GameObject made = new GameObject(name);
        if (parent != null)
        {
            // The parent is set before localPosition, so x, y and z are relative to the parent.
            made.transform.SetParent(parent);
        }
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    static T Add<T>(string name, float z = 0, Transform parent = null) where T : Component, new()
    {
        // The track objects are laid out along z only, starting at the origin.
        return Make(name, parent, 0, 0, z).AddComponent<T>();
    }

    static AudioClip Clip(string name)
    {
        // This name appears in the printed "sound:" lines and is what playSoundFromName matches
        // against.
        return new AudioClip { name = name };
    }

    // What the race level's scene would hold; other scenes load empty.
    static void Build(string scene)
    {
        // Only the two race levels have content. For other scenes Engine.objects stays empty, so
        // Show and click find no Canvas.
        if (scene != "Level1" && scene != "Level2")
        {
            return;
        }
        GameObject camera = Make("Main Camera", null, 0, 3, -6);
        // The tag lets Camera.main find this camera.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        Transform start = Add<Collider>("StartingLocation").transform;
        start.gameObject.AddComponent<Startpoint>();
        // The Bounds object sits at z 150, and its DropPoint child sits 1 above it at world (0, 1,
        // 150). Positions do not decide contacts, because the host delivers contacts by name.
        Transform bounds = Add<Collider>("Bounds", 150).transform;
        Make("DropPoint", bounds, 0, 1, 0);
        Add<Collider>("Container", 50);
        Transform checkPoint1 = Add<Collider>("CheckPoint1", 100).transform;
        Transform checkPoint2 = Add<Collider>("CheckPoint2", 200).transform;
        GameObject finish = Add<Collider>("LevelFinish", 300).gameObject;
        // Only Level2's finish is tagged FinalFinish, which marks it as the last race.
        if (scene == "Level2")
        {
            finish.tag = "FinalFinish";
        }
        // Index 0 is the start, and each later entry is the respawn point after that many
        // checkpoints have been passed.
        Add<GameController>("GameController").checkPoints = new[] { start, checkPoint1, checkPoint2 };
        Add<InputController>("InputController");

        SoundController sound = Add<SoundController>("SoundController");
        // The three sources are on one object. effectsSound gets no clip, because it only plays
        // one-shots.
        sound.engineSound = sound.gameObject.AddComponent<AudioSource>();
        sound.engineSound.clip = Clip("engine");
        sound.nitrousSound = sound.gameObject.AddComponent<AudioSource>();
        sound.nitrousSound.clip = Clip("nitrous");
        sound.effectsSound = sound.gameObject.AddComponent<AudioSource>();
        sound.clickSound = Clip("click");
        // playSoundFromName can only play clips named in this array.
        sound.clips = new[] { Clip("claps"), Clip("CheckPoint") };

        GameObject carObject = Make("Car", null, 0, 0, 0);
        carObject.tag = "Player";
        carObject.AddComponent<Rigidbody>();
        Car car = carObject.AddComponent<Car>();
        string[] corners = { "FL", "FR", "RL", "RR" };
        for (int i = 0; i < 4; i++)
        {
            // The corners give i 0 FL (-0.8, 0.3, 1.3), 1 FR (0.8, 0.3, 1.3), 2 RL (-0.8, 0.3,
            // -1.3) and 3 RR (0.8, 0.3, -1.3), relative to the car.
            car.wheelColliders[i] = Make("Wheel" + corners[i], carObject.transform, i % 2 == 0 ? -0.8f : 0.8f, 0.3f, i < 2 ? 1.3f : -1.3f).AddComponent<WheelCollider>();
            car.wheelColliders[i].isGrounded = true;
            // The tyre meshes are made at the scene root, not under the car.
            car.tireMeshes[i] = Make("Tyre" + corners[i], null, 0, 0, 0).transform;
        }
        car.centerOfMass = Make("CenterOfMass", carObject.transform, 0, -0.3f, 0).transform;
        car.fire = Add<ParticleSystem>("Fire", -2, carObject.transform);
        Add<Collider>("CarBody", 0, carObject.transform);
        car.brakeForce = 30;
        car.speedLimit = 10;
        car.start = 30;
        car.End = 5;
        // The curve rises linearly from 0 at 0 to 1 at 10. For example, Evaluate(5) gives 0.5, and
        // anything past 10 stays at 1.
        car.steerCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(10, 1));

        // The object must be named Canvas, because Do and Show find it by that name.
        Ace_IngameUiControl ui = Add<Ace_IngameUiControl>("Canvas");
        Transform canvas = ui.transform;
        ui.pausemenuparent = Make("PauseMenu", canvas, 0, 0, 0);
        ui.Resumemenuparent = Make("ResumeMenu", canvas, 0, 0, 0);
        ui.gameendmenuparent = Make("GameEndMenu", canvas, 0, 0, 0);
        ui.gamefinishmenuparent = Make("FinishMenu", canvas, 0, 0, 0);
        ui.gamefinishmenuparent.AddComponent<CompleteAds>();
        Transform hud = Make("HUD", canvas, 0, 0, 0).transform;
        ui.Score = Add<Text>("Score", 0, hud);
        ui.chances = Add<Text>("Chances", 0, hud);
        ui.NitrousBar = Add<Image>("NitroBar", 0, hud);
        ui.RetryButton = Make("RetryButton", hud, 0, 0, 0);
        ui.nitrousReduceCount = 111.3f;
        ui.nitrousEnergy = 1;
        // Of the canvas children, only PauseMenu and HUD start active.
        ui.Resumemenuparent.SetActive(false);
        ui.gameendmenuparent.SetActive(false);
        ui.gamefinishmenuparent.SetActive(false);

        EndingAds ending = Add<EndingAds>("EndTrigger", 310);
        // EndTrigger needs its own Collider, or Contact reports that nothing is named EndTrigger.
        ending.gameObject.AddComponent<Collider>();
        // EndMenu sits at the scene root rather than under Canvas, and it starts hidden.
        ending.GameEndMenu = Make("EndMenu", null, 0, 0, 0);
        ending.GameEndMenu.SetActive(false);
        ending.Gui = hud.gameObject;
    }
}
