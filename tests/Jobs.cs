/*
 * Loads named scenes of the example, runs the first frame, then replays player commands and checks
 * live objects, saved PlayerPrefs values and quest results. The constructor clears saved prefs and
 * subscribes to the quest-completion event. Dispose unsubscribes, so results from one test never
 * reach the next. Find, Player and Music look objects up anew on each use, so they must be read
 * after Play or Load has built the scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// Each test plays a scene of the example with the player's commands and reads the real objects.
// The engine stand-in holds one scene, so the tests run one at a time, from clean PlayerPrefs.
public class Jobs : IDisposable
{
    /// <summary>
    /// Holds each completion result in arrival order: tests expect [true] for a win, [false] for a
    /// failure and empty while the quest still runs.
    /// </summary>
    List<bool> ended = new List<bool>();

    public Jobs()
    {
        // File.Delete does nothing when the file is absent; the Gold checks of 100 and 200 assume
        // a start at 0.
        File.Delete(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
        GTAQuestSystem.OnQuestCompleted += ended.Add;
    }

    /// <summary>
    /// A new delegate from the same list and method compares equal, so this removes the handler
    /// added in the constructor.
    /// </summary>
    public void Dispose() => GTAQuestSystem.OnQuestCompleted -= ended.Add;

    /// <summary>
    /// Runs one frame before any command; tests that must change a field before that first frame
    /// call Load and Frame themselves.
    /// </summary>
    static void Play(string scene, params string[] commands)
    {
        Program.Load(scene);
        Engine.Frame();
        foreach (string command in commands)
            Program.Do(command);
    }

    /// <summary>
    /// Returns null when no such object remains, which the Assert.Null checks for removed objects
    /// rely on.
    /// </summary>
    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    static CharLife Player => CharParameters.inst.GetComponent<CharLife>();
    static AudioSource Music => GameObject.Find("MMusic").GetComponent<AudioSource>();

    [Fact]
    public void ComixStepsOnClicksThenEndsAndTheNextStartSkipsIt()
    {
        Play("comix");
        Assert.Equal("comix_1", Find<Text>().text);
        // The game is paused while the comic is shown.
        Assert.Equal(0, Time.timeScale);
        Assert.False(Music.isPlaying);
        Program.Do("click");
        Program.Do("click");
        Assert.Equal("comix_3", Find<Text>().text);
        Program.Do("click");
        Assert.Null(Find<ComixScript>());
        Assert.Equal(1, Time.timeScale);
        Assert.True(Music.isPlaying);
        // Loading the comic scene a second time shows no comic at all.
        Play("comix");
        Assert.Null(Find<ComixScript>());
        Assert.True(Music.isPlaying);
    }

    [Fact]
    public void CutsceneHidesPanelMusicAndPlayerThenRestoresThemAtTheMarker()
    {
        Play("cutscene");
        Assert.False(GameMenu.Instance.userPanel.activeSelf);
        Assert.False(Music.enabled);
        Assert.False(CharParameters.inst.gameObject.activeSelf);
        Assert.Equal(GameObject.Find("QuestPanel").transform, GameObject.Find("QuestUI(Clone)").transform.parent);
        // Twenty-nine seconds takes the cutscene past its marker.
        Program.Do("wait 29");
        Assert.True(GameMenu.Instance.userPanel.activeSelf);
        Assert.True(Music.isPlaying);
        Assert.Equal(new Vector3(5, 0, 5), CharParameters.inst.transform.position);
        Assert.Null(Find<CatSceneLife>());
        Assert.Null(GameObject.Find("QuestUI(Clone)"));
        Assert.NotNull(GameObject.Find("Logo"));
    }

    [Fact]
    public void CutsceneWithNegativeTimeLifeEndsAtOnceAndRestoresNothing()
    {
        Program.Load("cutscene");
        // Set before the first frame, so the cutscene ends on its first update.
        Find<CatSceneLife>().timeLife = -1;
        Engine.Frame();
        Assert.Null(Find<CatSceneLife>());
        // The player stays at the origin instead of moving to the marker's spot.
        Assert.Equal(new Vector3(0, 0, 0), CharParameters.inst.transform.position);
    }

    [Fact]
    public void CutsceneEndsInASceneWithoutTheMenuAndQuestSystem()
    {
        Program.Load("cutscene");
        // Cleared after loading, so the ending runs with both singletons null.
        GameMenu.Instance = null;
        QuestSystem.inst = null;
        Program.Do("wait 29");
        Assert.Null(Find<CatSceneLife>());
        Assert.True(Music.isPlaying);
    }

    [Fact]
    public void CinemaOfferRestoresLifeUpToTheTopWinsTheQuestAndIsNotRepeatedWithinLimitTime()
    {
        Play("cinema", "move 10 0");
        Assert.Equal(XLocalization.Get("Restore health"), Find<UICinimaMessage>().textMessage.text);
        Program.Do("yes");
        Assert.Equal(100, Player.lifes);
        Assert.Equal(new[] { true }, ended);
        // Leaving and re-entering the area brings no second offer.
        Program.Do("move 0 0");
        Program.Do("move 10 0");
        Assert.Null(Find<UICinimaMessage>());
    }

    [Fact]
    public void CinemaOfferClosedWithNoGivesNothing()
    {
        Play("cinema", "move 10 0", "no");
        Assert.Null(Find<UICinimaMessage>());
        // The player starts this scene at 50 health.
        Assert.Equal(50, Player.lifes);
        Assert.Empty(ended);
    }

    [Fact]
    public void DamageAreaHurtsByDamageASecondOnlyInside()
    {
        Play("damage", "move 10 0", "wait 1");
        // Compared to two decimals, since damage builds up frame by frame over the second.
        Assert.Equal(90, Player.lifes, 2);
        // Play reloads the scene, so health starts at 100 again.
        Play("damage", "move 10 0", "move 0 0", "wait 1");
        Assert.Equal(100, Player.lifes);
    }

    [Fact]
    public void EscortNpcsFollowOutOfTheZoneAndTheQuestEndsWhenTheLastHasLeft()
    {
        Play("escort", "move 12 0", "wait 5");
        FollowToPlayerNPC[] npcs = Object.FindObjectsOfType<FollowToPlayerNPC>();
        // The first follower has stopped and is disabled, while the second is still following.
        Assert.Equal(new Vector3(13.5f, 0, 0), npcs[0].transform.position);
        Assert.False(npcs[0].enabled);
        Assert.Equal(new Vector3(23, 0, 0), npcs[1].transform.position);
        Assert.Empty(ended);
        Program.Do("move 28 0");
        Program.Do("wait 5");
        Assert.False(npcs[1].enabled);
        Assert.Equal(new[] { true }, ended);
    }

    [Fact]
    public void NewCharacterMakesOneOfTheCharactersAtSpawnChar()
    {
        Play("newchar");
        // Either prefab may be chosen, so whichever exists is used.
        GameObject character = GameObject.Find("Boy(Clone)") ?? GameObject.Find("Girl(Clone)");
        Assert.Equal(new Vector3(5, 0, 5), character.transform.position);
    }

    [Fact]
    public void ThiefLeaderFightsWithinReachAndTheQuestEndsOnceWonWhenHeFalls()
    {
        // At x = 8 the leader is in reach, and two seconds of fighting cost the player health.
        Play("thief", "move 8 0", "wait 2");
        BaseQuest quest = Find<BaseQuest>();
        Assert.Equal(XLocalization.Get("quest_primary_05_description"), quest.textProgress.text);
        Assert.True(Player.lifes < 100);
        Program.Do("hit Leader 100");
        Program.Do("wait 1");
        Assert.Null(GameObject.Find("Leader"));
        Assert.False(quest.gameObject.activeSelf);
        Assert.Equal(new[] { true }, ended);
    }

    [Fact]
    public void ThiefQuestFailsWhenTheFiftySecondsRunOut()
    {
        // At 49 seconds the quest has not yet ended; two more seconds pass the 50-second limit.
        Play("thief", "move 8 0", "wait 49");
        Assert.Empty(ended);
        Program.Do("wait 2");
        Assert.Equal(new[] { false }, ended);
        Assert.Null(GameObject.Find("Leader"));
    }

    [Fact]
    public void SearchShowsEachFoundItemAndIsWonAfterTwo()
    {
        Play("search", "move 5 5");
        // Picking up Thom shows its name before the quest's extra text and removes it from the
        // scene.
        Assert.Equal("Thom " + XLocalization.Get("quest_primary_02_extra"), Find<BaseQuest>().textProgress.text);
        Assert.Null(GameObject.Find("Thom"));
        Assert.Empty(ended);
        Program.Do("move 10 5");
        Assert.Equal(new[] { true }, ended);
        Assert.Null(GameObject.Find("g_b"));
    }

    [Fact]
    public void SearchFailsWhenAnItemDies()
    {
        Play("search", "hit g_b 100");
        Assert.Equal(new[] { false }, ended);
    }

    [Fact]
    public void TaxiCarriesEachFareForMoneyThenWrapsToTheFirstRoute()
    {
        Play("taxi");
        Transform passenger = Find<NpcTypes>().transform;
        Assert.Equal(new Vector3(10, 0, 0), passenger.position);
        // The player gets into the car, and reaching the passenger hides them inside it.
        Program.Do("car");
        Program.Do("move 10 0");
        Assert.False(passenger.gameObject.activeSelf);
        Program.Do("move 30 0");
        // At the destination the passenger is set down about 1.5 units from the car, checked to
        // one decimal.
        Assert.Equal(1.5f, Vector3.Distance(passenger.position, new Vector3(30, 0, 0)), 1);
        Assert.Equal(100, PlayerPrefs.GetInt("Gold", 0));
        Program.Do("tap");
        Assert.True(AchievementsUI.Instance.profileWindow.activeSelf);
        Program.Do("wait 5");
        // Five seconds later the next fare appears at (0, 0, 20).
        Assert.Equal(new Vector3(0, 0, 20), Object.FindObjectsOfType<NpcTypes>().Last().transform.position);
        Program.Do("move 0 20");
        Program.Do("move 0 -20");
        // The second fare is driven to (0, 0, -20); after it, the next passenger is back at the
        // first route's pickup spot.
        Program.Do("wait 6");
        Assert.Equal(200, PlayerPrefs.GetInt("Gold", 0));
        Assert.Equal(new Vector3(10, 0, 0), Object.FindObjectsOfType<NpcTypes>().Last().transform.position);
    }

    [Fact]
    public void TaxiPassengerGetsOutBesideTheCarMidRideAndLosingTheCarFailsTheQuest()
    {
        // Getting out of the car at x = 20 mid-ride drops the passenger beside it.
        Play("taxi", "car", "move 10 0", "move 20 0", "car");
        Transform passenger = Find<NpcTypes>().transform;
        Assert.Equal(1.5f, Vector3.Distance(passenger.position, new Vector3(20, 0, 0)), 1);
        // Getting back into the car picks the passenger up again.
        Program.Do("car");
        Assert.False(passenger.gameObject.activeSelf);
        Program.Do("hit Car 100");
        Assert.Equal(new[] { false }, ended);
    }

    [Fact]
    public void TaxiStartsTheNextFareWhenThePassengerDies()
    {
        // Killing the passenger moves on to the second route's pickup spot.
        Play("taxi", "hit Passenger(Clone) 100");
        Assert.Equal(new Vector3(0, 0, 20), Object.FindObjectsOfType<NpcTypes>().Last().transform.position);
    }
}
