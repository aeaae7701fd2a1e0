// The start: builds one scene of the game in code, as the engine would load it, then takes the
// player's commands from standard input, one a line, and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Object = UnityEngine.Object;

/// <summary>
/// Load builds the scene into roots and the prefabs holder, Do changes it by one command, and Show
/// prints it. Load must succeed before Do runs, because Do reads CharParameters.inst, which is set
/// when the player wakes.
/// </summary>
public static class Program
{
    /// <summary>
    /// Load splits this on ", " to check the scene name, and the usage line prints it, so a new
    /// scene needs its name here and a case in Load's switch.
    /// </summary>
    const string Scenes = "comix, cutscene, cinema, damage, escort, newchar, thief, search, taxi";
    /// <summary>
    /// Top-level objects of the current Load; each stays off until Load's last step switches them
    /// on in the order they were made.
    /// </summary>
    static List<GameObject> roots = new List<GameObject>();
    /// <summary>
    /// Switched-off holder for templates. It is not in roots, so it stays off and its children
    /// never wake.
    /// </summary>
    static GameObject prefabs;

    static void Main(string[] args)
    {
        // Invariant culture makes float.Parse in Do read "1.5" and Show print points, whatever the
        // machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // An unknown or missing scene name prints the usage and ends before any frame runs.
        if (args.Length == 0 || !Load(args[0]))
        {
            Console.WriteLine("usage: dotnet run --project example -- SCENE (" + Scenes + ")");
            return;
        }
        // BaseQuest.Completed raises this event at most once per quest.
        GTAQuestSystem.OnQuestCompleted += won => Console.WriteLine(won ? "quest won" : "quest failed");
        // One frame runs before the first screen, so Start and a first Update have run and the
        // time shows 0.1.
        Engine.Frame();
        Show();
        string line;
        // A missing word throws IndexOutOfRangeException and a bad number throws FormatException.
        // Both print as a bad command and the loop goes on; any other exception ends the program.
        while ((line = Console.ReadLine()) != null)
            try { Do(line); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine("bad command: " + line); }
    }

    // Each object is built switched off, its components added and fields set, then switched on.
    static GameObject Obj(string name, float x = 0, float z = 0, GameObject parent = null)
    {
        var g = new GameObject(name);
        // A child keeps its own active flag and wakes when its root goes on, unless its parent is
        // the prefabs holder or an object Load switched off.
        if (parent)
            g.transform.SetParent(parent.transform);
        else
        {
            // Roots go off before any component is added, so no Awake runs until the end of Load.
            g.SetActive(false);
            roots.Add(g);
        }
        // Set after parenting, so x and z are world coordinates and height is always 0:
        // Obj("Zone", 20, 0, quest) sits at (20, 0, 0) wherever the quest is.
        g.transform.position = new Vector3(x, 0, z);
        return g;
    }

    /// <summary>
    /// Spheres touch when closer than the sum of their radii: the cinema trigger of radius 2 at x =
    /// 10 and the player's default 0.5 touch after move 8 0, since 2 &lt; 2.5.
    /// </summary>
    static void Sphere(GameObject g, float radius, bool trigger)
    {
        SphereCollider sphere = g.AddComponent<SphereCollider>();
        sphere.radius = radius;
        sphere.isTrigger = trigger;
    }

    /// <summary>
    /// Each quest object gets BaseQuest with a child Text for progress; the caller adds the quest's
    /// own script to the returned object.
    /// </summary>
    static GameObject Quest(string name, float x = 0, float z = 0)
    {
        GameObject quest = Obj(name, x, z);
        quest.AddComponent<BaseQuest>().textProgress = Obj("Progress", x, z, quest).AddComponent<Text>();
        return quest;
    }

    /// <summary>
    /// n keeps the names unique: Route(1, 10, 0, 30, 0) makes Start1 at (10, 0, 0) and End1 at (30,
    /// 0, 0), both roots.
    /// </summary>
    static TaxiPermanently.DataPositions Route(int n, float x1, float z1, float x2, float z2)
    {
        return new TaxiPermanently.DataPositions { startPosition = Obj("Start" + n, x1, z1), endPosition = Obj("End" + n, x2, z2) };
    }

    /// <summary>
    /// For an unknown name it returns false and leaves the current scene as it is. Otherwise Unload
    /// first destroys the old objects and resets time, so Load can run again.
    /// </summary>
    public static bool Load(string scene)
    {
        if (Array.IndexOf(Scenes.Split(", "), scene) < 0)
            return false;
        Engine.Unload();
        roots.Clear();
        // Prefabs sit under a switched-off holder, as assets do.
        prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        // CharParameters sets CharParameters.inst on Awake. The player's plain SphereCollider,
        // radius 0.5, is what lets it touch trigger zones.
        GameObject player = Obj("Player");
        player.AddComponent<CharParameters>();
        CharLife life = player.AddComponent<CharLife>();
        player.AddComponent<ThirdPersonCharacter>();
        player.AddComponent<ThirdPersonUserControl>();
        player.AddComponent<SphereCollider>();
        Obj("MMusic").AddComponent<AudioSource>();
        // The menu, QuestPanel and QuestSystem are built in every scene; QuestPanel has no
        // components.
        GameObject menu = Obj("GameMenu");
        menu.AddComponent<GameMenu>().userPanel = Obj("UserPanel", 0, 0, menu);
        Obj("QuestPanel");
        Obj("QuestSystem").AddComponent<QuestSystem>();
        switch (scene)
        {
            // Comix and its Back start switched off under an active shower, so they wake only when
            // something turns them on; there are three sprites for three texts.
            case "comix":
                GameObject shower = Obj("ComixShower");
                GameObject comix = Obj("Comix", 0, 0, shower);
                comix.SetActive(false);
                ComixScript script = comix.AddComponent<ComixScript>();
                script.back = Obj("Back", 0, 0, comix);
                script.back.SetActive(false);
                script.comixImage = Obj("Image", 0, 0, comix).AddComponent<Image>();
                script.comixText = Obj("Text", 0, 0, comix).AddComponent<Text>();
                script.comixSprites = new[] { new Sprite(), new Sprite(), new Sprite() };
                script.comixTexts = new[] { "comix_1", "comix_2", "comix_3" };
                shower.AddComponent<ComixShower>().comix = comix;
                break;
            case "cutscene":
                GameObject cutscene = Obj("CatScene");
                // QuestUI lies under the prefabs holder, so it stays off.
                cutscene.AddComponent<CatSceneLife>().QuestUI = Obj("QuestUI", 0, 0, prefabs);
                Obj("Marker", 5, 5, cutscene).AddComponent<PlayerPosMarker>();
                Obj("Logo", 0, 0, cutscene).AddComponent<DontDestroyCatSceneObject>();
                break;
            case "cinema":
                // Set before the player goes on, so the player starts at 50 instead of the default
                // 100.
                life.lifes = 50;
                GameObject trigger = Obj("CinimaTrigger", 10, 0);
                Sphere(trigger, 2, true);
                trigger.AddComponent<CinimaTrigger>().healthRestorePersent = 80;
                Quest("CinemaQuest").AddComponent<CinimaJob>();
                GameObject message = Obj("UICinimaMessage", 0, 0, prefabs);
                message.AddComponent<UICinimaMessage>().textMessage = Obj("Text", 0, 0, message).AddComponent<Text>();
                Resources.Register("UICinimaMessage", message);
                break;
            case "damage":
                GameObject area = Obj("DamageArea", 10, 0);
                // Trigger of radius 3 at x = 10; the player touches it when closer than 3.5.
                Sphere(area, 3, true);
                area.AddComponent<DamageArea>().damage = 10;
                break;
            case "escort":
                // The zone is a child of the quest at (20, 0, 0); both wake at the end of Load.
                GameObject zone = Obj("Zone", 20, 0, Quest("EscortQuest", 20, 0));
                Sphere(zone, 5, true);
                zone.AddComponent<FireQuestHelper>();
                // Under the invariant culture the names come out as NPC17 and NPC23. Each NPC is 3
                // from the zone's centre, under 5 + 0.5, so both touch the zone from the first
                // frame.
                foreach (float x in new[] { 17f, 23f })
                {
                    GameObject npc = Obj("NPC" + x, x, 0, zone);
                    npc.AddComponent<AIChar>();
                    npc.AddComponent<ThirdPersonCharacter>();
                    FollowToPlayerNPC follow = npc.AddComponent<FollowToPlayerNPC>();
                    follow.startFollowRadius = 3;
                    follow.maxFollowRadius = 6;
                    npc.AddComponent<CharLife>();
                    Sphere(npc, 0.5f, false);
                }
                break;
            case "newchar":
                Obj("ChangeCharacter").AddComponent<ChangeCharacter>().characters = new[] { Obj("Boy", 0, 0, prefabs), Obj("Girl", 0, 0, prefabs) };
                GameObject spawn = Obj("NewCharacter");
                spawn.AddComponent<NewCharacter>().SpawnChar = Obj("SpawnChar", 5, 5, spawn).transform;
                break;
            case "thief":
                GameObject leader = Obj("Leader", 10, 0);
                leader.AddComponent<AIChar>();
                leader.AddComponent<CharLife>();
                Quest("ThiefQuest").AddComponent<QuestThiefKill>().tr_leader = leader.transform;
                break;
            case "search":
                SearchItems search = Quest("SearchQuest").AddComponent<SearchItems>();
                // Two items to find out of three, placed at x = 5, 10 and 15 with z = 5.
                search.CountSearch = 2;
                string[] items = { "Thom", "super_boy", "g_b" };
                for (int i = 0; i < items.Length; i++)
                {
                    GameObject item = Obj(items[i], 5 + 5 * i, 5);
                    item.AddComponent<CharLife>();
                    search.items.Add(item.transform);
                }
                break;
            case "taxi":
                // The car at x = 2 lies within CarEnterBtn's reach of 3 from the player at the
                // origin, so the car command at the start gets the player in.
                Obj("Car", 2, 0).AddComponent<CarLife>();
                Obj("CarEnterBtn").AddComponent<CarEnterBtn>();
                GameObject passenger = Obj("Passenger", 0, 0, prefabs);
                passenger.AddComponent<AIChar>();
                passenger.AddComponent<CharLife>();
                passenger.AddComponent<IndicateObjOnMap>();
                Sphere(passenger, 0.5f, false);
                // The passenger's NpcTypes keeps the default type footPassangers, so
                // NpcAsset.GetRandomNpc(footPassangers) returns it.
                Obj("NpcAsset").AddComponent<NpcAsset>().npcs = new[] { passenger.AddComponent<NpcTypes>() };
                GameObject achievements = Obj("AchievementsUI");
                GameObject window = Obj("ProfileWindow", 0, 0, achievements);
                window.SetActive(false);
                achievements.AddComponent<AchievementsUI>().profileWindow = window;
                GameObject note = Obj("UINotification", 0, 0, prefabs);
                UINotification notification = note.AddComponent<UINotification>();
                notification.icon = Obj("Icon", 0, 0, note).AddComponent<Image>();
                notification.text = Obj("Text", 0, 0, note).AddComponent<Text>();
                // Registered under the path that UINotification.ShowNotification loads, so each
                // notification is a copy of this template.
                Resources.Register("UINotification", note);
                MiniMapMark mark = Obj("MiniMapMark").AddComponent<MiniMapMark>();
                // Route 1 runs from (10, 0, 0) to (30, 0, 0), and route 2 runs from (0, 0, 20) to
                // (0, 0, -20).
                TaxiPermanently.DataPositions[] routes = { Route(1, 10, 0, 30, 0), Route(2, 0, 20, 0, -20) };
                TaxiPermanently taxi = Quest("TaxiQuest").AddComponent<TaxiPermanently>();
                taxi.taxiMiniMapMark = mark;
                taxi.positions = routes;
                break;
        }
        // The player and the managers go on before the quests that read them.
        foreach (GameObject root in roots)
            root.SetActive(true);
        return true;
    }

    /// <summary>
    /// Each command is followed by one frame and a screen. The wait and click commands run their
    /// own frames, and an unknown word runs none.
    /// </summary>
    public static void Do(string command)
    {
        // Extra spaces are dropped; an empty line leaves no word and falls through to unknown
        // command.
        string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Read before the command, so move shifts the car the player rides, and the player, as its
        // child, goes along.
        Transform car = CarEnterBtn.inst ? CarEnterBtn.inst.GetTargetCar() : null;
        switch (w.Length > 0 ? w[0] : "")
        {
            // move X Z puts the player, or the car being ridden, at (X, 0, Z) in world
            // coordinates.
            case "move":
                (car ? car : CharParameters.inst.transform).position = new Vector3(float.Parse(w[1]), 0, float.Parse(w[2]));
                break;
            // Runs frames of Engine.step until less than half a step is left: wait 1 runs 10
            // frames, and wait 0.04 runs none.
            case "wait":
                for (float s = float.Parse(w[1]); s > Engine.step / 2; s -= Engine.step)
                    Engine.Frame();
                Show();
                return;
            // Only this frame's Updates see the left mouse button down.
            case "click":
                Engine.Frame(true);
                Show();
                return;
            case "car":
                CarEnterBtn.inst?.OnClick();
                break;
            case "yes":
                Object.FindObjectOfType<UICinimaMessage>()?.OnClickYes();
                break;
            case "no":
                Object.FindObjectOfType<UICinimaMessage>()?.OnClickExit();
                break;
            case "tap":
                Object.FindObjectOfType<UINotification>()?.OnClick();
                break;
            // hit NAME N lowers a car's Lifes by N as given. A character takes N through
            // SetDamage, which stops at 0, so a life of 50 hit by 80 becomes 0. A name with no
            // active object changes nothing.
            case "hit":
                GameObject target = GameObject.Find(w[1]);
                if (target && target.GetComponent<CarLife>())
                    target.GetComponent<CarLife>().Lifes -= float.Parse(w[2]);
                else if (target)
                    target.GetComponent<CharLife>()?.SetDamage(float.Parse(w[2]), 1f);
                break;
            default:
                Console.WriteLine("unknown command: " + command);
                return;
        }
        Engine.Frame();
        Show();
    }

    // The screen: the time and the saved gold, then each active object.
    static void Show()
    {
        // Gold comes from PlayerPrefs, where AchievementsManager.AddGold adds to it, so it carries
        // over from earlier runs.
        Console.WriteLine("time {0:F1}  gold {1}", Time.time, PlayerPrefs.GetInt("Gold", 0));
        // Only active objects are listed, so templates and switched-off windows do not show.
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
        {
            CharLife life = t.GetComponent<CharLife>();
            ThirdPersonCharacter character = t.GetComponent<ThirdPersonCharacter>();
            Text text = t.GetComponent<Text>();
            AudioSource audio = t.GetComponent<AudioSource>();
            // For the player at the start this prints Player (0.00, 0.00, 0.00) life 100.0 stamina
            // 100.0.
            Console.WriteLine("  {0} {1}{2}{3}{4}{5}", t.gameObject.name, t.position,
                life ? " life " + life.lifes.ToString("F1") : "",
                character ? " stamina " + character.staminaParam.ToString("F1") : "",
                text ? " \"" + text.text + "\"" : "",
                audio ? (audio.isPlaying ? " plays" : " silent") : "");
        }
    }
}
