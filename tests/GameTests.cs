/*
 * Drives the game scene by scene through text commands sent to Program.Command, then checks what
 * the scenes show, play and store. Each test loads a scene with Engine.Load and advances it with
 * "wait", key and click commands. It then reads sprites, texts, positions and playing clips
 * through the small lookup helpers. xUnit builds a new instance per test, so the constructor's
 * reset of PlayerPrefs, time scale and quit flag runs before each one. Drop, Pick, Crash and
 * Survive set up situations directly instead of waiting for random spawns, so the checks after
 * them do not depend on chance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// One test for each thing the game does, through the scenes that example/ builds and its commands,
/// then the rules those rest on.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Exact x positions of the four lanes. The traffic test requires every spawn x to equal one of
    /// them, and the steering test expects the bike to stop on these values.
    /// </summary>
    static readonly float[] Lanes = { -4.96f, -1.68f, 2.09f, 5.37f };
    /// <summary>
    /// Tags the traffic test counts as spawned objects. Cars and speed pickups have their fall
    /// speed checked there; fuel does not.
    /// </summary>
    static readonly string[] Spawned = { "car", "fuel", "speedUp", "speedDown" };

    public GameTests()
    {
        // Tests that need a stored high score set it after this reset, inside the test body.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Application.quitCalled = false;
        Scenes.Register();
    }

    static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            // Commands are sent one at a time in the given order, so a "wait" between two key
            // commands separates them in game time.
            Program.Command(command);
        }
    }

    static T Find<T>() => Object.FindObjectOfType<T>();
    static string Scene() => SceneManager.GetActiveScene().name;
    static string Text(string name) => GameObject.Find(name).GetComponent<TMP_Text>().text;
    /// <summary>
    /// Tries a world SpriteRenderer first and falls back to a UI Image, so one helper serves the
    /// bike as well as the splash and speedometer.
    /// </summary>
    static string Sprite(string name) => (GameObject.Find(name).GetComponent<SpriteRenderer>()?.sprite
        ?? GameObject.Find(name).GetComponent<UnityEngine.UI.Image>().sprite).name;
    static float X(string name) => GameObject.Find(name).transform.position.x;
    static float Y(string name) => GameObject.Find(name).transform.position.y;
    /// <summary>
    /// Only active objects are searched, so a clip counts as playing only while its object is still
    /// active and the source reports isPlaying.
    /// </summary>
    static bool Playing(string clip) => Engine.Objects.Where(o => o.activeInHierarchy)
        .SelectMany(o => o.GetComponents<AudioSource>()).Any(s => s.isPlaying && s.clip?.name == clip);

    /// <summary>
    /// A car or pickup from the SpawnMannager's prefabs, placed as it would place one.
    /// </summary>
    static GameObject Drop(string prefabs, string tag, float x, float y)
    {
        // The prefab arrays are private instance fields, so reflection reads them from the live
        // SpawnMannager. The first prefab with the tag is instantiated at the given point.
        GameObject[] all = (GameObject[])typeof(SpawnMannager).GetField(prefabs, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Find<SpawnMannager>());
        return Object.Instantiate(all.First(p => p.tag == tag), new Vector2(x, y), new Quaternion());
    }

    static void Pick(string tag)
    {
        // Placing the pickup on the bike's own position makes it collected at once; the 0.05 wait
        // gives the collision time to register before the caller checks.
        Drop("gasoline", tag, X("player"), Y("player"));
        Do("wait 0.05");
    }

    static void Crash()
    {
        // The half-second wait lets the scene start first. The car goes three units above the
        // bike, and the 0.1 wait gives the collision time to happen.
        Do("wait 0.5");
        Drop("Cars", "car", X("player"), Y("player") + 3);
        Do("wait 0.1");
    }

    /// <summary>
    /// No fuel drain, no chase, and the bike out of the cars' way, to ride through the levels.
    /// </summary>
    static void Survive()
    {
        // CancelInvoke stops the bike's invoked calls, which the summary names as the fuel drain.
        // y −100 is far below the −11 floor the traffic test sees spawned objects stay above.
        Find<PlayerController>().CancelInvoke();
        Find<Persecution>().Stop();
        GameObject.Find("player").transform.position = new Vector2(-1.68f, -100);
    }

    [Fact]
    public void IntroPlaysTheEagleThenTheSplashCyclesToTheMenu()
    {
        Engine.Load("Intro");
        // The eagle clip is checked at 0.6 s; by 3.6 s the intro has handed over to Layout.
        Do("wait 0.6");
        Assert.True(Playing("eagle"));
        Do("wait 3");
        Assert.Equal("Layout", Scene());
        List<string> shown = new List<string>();
        // Sampled once a second, the splash shows layouts 1 to 4 and wraps to 1, and after five
        // seconds the menu is loaded.
        for (int i = 0; i < 5; i++)
        {
            shown.Add(Sprite("splash"));
            Do("wait 1");
        }
        Assert.Equal(new[] { "layout 1", "layout 2", "layout 3", "layout 4", "layout 1" }, shown);
        Assert.Equal("MainMenu", Scene());
    }

    [Fact]
    public void MainMenuShowsTheBestSetsTheVolumeStartsAndQuits()
    {
        PlayerPrefs.SetInt("HighScore", 120);
        Engine.Load("MainMenu");
        GameObject.Find("volume").GetComponent<UnityEngine.UI.Slider>().value = 0.3f;
        Do("wait 0.1");
        Assert.Equal("PERSONAL BEST ", Text("personal best"));
        Assert.Equal("120", Text("best score"));
        Assert.Equal(0.3f, GameObject.Find("music").GetComponent<AudioSource>().volume);

        // A linear volume of 0.1 must give −20 dB, which is 20·log10(0.1). The value is also saved
        // under soundVolume.
        Do("click SetVolume 0.1");
        Find<MainMenu>().audioMixer.GetFloat("volume", out float decibels);
        Assert.Equal(-20, decibels, 3);
        Assert.Equal(0.1f, PlayerPrefs.GetFloat("soundVolume"));

        // The coin source is taken before Return because the scene switch follows; it must still
        // be playing afterwards.
        AudioSource coin = Find<MainMenu>().insertCoin;
        Do("Return");
        Assert.True(coin.isPlaying);
        Assert.Equal("SampleScene", Scene());

        Engine.Load("MainMenu");
        // Escape in the menu must set the quit flag that the constructor cleared.
        Do("wait 0.1", "Escape");
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void SteeringMovesOneLaneWithinTheFourLeaningWhileItMoves()
    {
        Engine.Load("SampleScene");
        // Starting on the −1.68 lane, one right press shows "moto right" while moving; 0.3 s later
        // the bike is upright on 2.09.
        Do("wait 0.1", "right");
        Assert.Equal("moto right", Sprite("player"));
        Do("wait 0.3");
        Assert.Equal(2.09f, X("player"));
        Assert.Equal("moto", Sprite("player"));
        // Presses past the edge lane are ignored: three more rights stop at 5.37, and five lefts
        // from there stop at −4.96.
        Do("right", "right", "right", "wait 0.4");
        Assert.Equal(5.37f, X("player"));
        Do("left");
        Assert.Equal("moto left", Sprite("player"));
        Do("left", "left", "left", "left", "wait 0.6");
        Assert.Equal(-4.96f, X("player"));

        // With fuel at zero, a right press must leave the bike where it is.
        Find<PlayerController>().fuel = 0;
        Do("right", "wait 0.3");
        Assert.Equal(-4.96f, X("player"));
    }

    [Fact]
    public void FuelDrainsEveryTenSecondsSlowingTheRoad()
    {
        Engine.Load("SampleScene");
        Do("wait 0.1");
        // Stopping spawns keeps random pickups from changing fuel during the ten-second wait.
        Find<SpawnMannager>().Stop();
        Assert.Equal(1, Find<PlayerController>().fuel);
        Assert.Equal("speedometer 1", Sprite("speedometer"));
        // Two fuel pickups take fuel from 1 to 3, shown as X2. One drain step ten seconds later
        // leaves fuel 2, the road 5 slower and the multiplier back at X1.
        Pick("fuel");
        Pick("fuel");
        Assert.Equal("X2", Text("multiplier"));
        float road = Find<BackgroundMovement>().GetVelocity();

        Do("wait 10");
        Assert.Equal(2, Find<PlayerController>().fuel);
        Assert.Equal(road - 5, Find<BackgroundMovement>().GetVelocity());
        Assert.Equal("speedometer 2", Sprite("speedometer"));
        Assert.Equal("X1", Text("multiplier"));
    }

    [Fact]
    public void PickupsChangeFuelRoadAndScoreUpToTheCap()
    {
        Engine.Load("SampleScene");
        Do("wait 0.1");
        PlayerController player = Find<PlayerController>();
        BackgroundMovement road = Find<BackgroundMovement>();
        ScoreMannager score = Find<ScoreMannager>();
        float points = score.GetScore();

        // speedUp adds one fuel level (road 33) and about 200 points. The range allows for
        // per-frame score earned around the pickup.
        Pick("speedUp");
        Assert.Equal((2, 33f), (player.fuel, road.GetVelocity()));
        Assert.InRange(score.GetScore() - points, 200, 202);
        Assert.True(Playing("pick up"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("speedUp"));

        // speedDown takes fuel back to 1 (road 28) and removes the bonus. Road speed steps 5 per
        // level, so fuel 4 gives 43.
        Pick("speedDown");
        Assert.Equal((1, 28f), (player.fuel, road.GetVelocity()));
        Assert.InRange(score.GetScore() - points, 0, 4);

        Pick("fuel");
        Pick("fuel");
        Pick("fuel");
        Assert.Equal((4, 43f), (player.fuel, road.GetVelocity()));
        Assert.Equal("X3", Text("multiplier"));
        // At fuel 4 a further speedUp changes neither fuel nor road, so 4 is the cap.
        Pick("speedUp");
        Assert.Equal((4, 43f), (player.fuel, road.GetVelocity()));
    }

    [Fact]
    public void ScoreGrowsFifteenASecondTimesTheMultiplier()
    {
        PlayerPrefs.SetInt("HighScore", 50);
        Engine.Load("SampleScene");
        Do("wait 1");
        ScoreMannager score = Find<ScoreMannager>();
        // At 15 points a second, one second gives 14.5–15.5, and the label shows the score
        // truncated to an int.
        Assert.InRange(score.GetScore(), 14.5f, 15.5f);
        Assert.Equal("SCORE:" + (int)score.GetScore(), Text("score"));
        Assert.Equal("  HIGHSCORE: 50", Text("high score"));

        // Two fuel pickups make fuel 3 and X2, so half a second adds 15 × 2 × 0.5 = 15 again.
        Pick("fuel");
        Pick("fuel");
        float points = score.GetScore();
        Do("wait 0.5");
        Assert.InRange(score.GetScore() - points, 14.5f, 15.5f);
    }

    [Fact]
    public void TrafficComesDownTheLanesNeverTwiceAtOnePoint()
    {
        Engine.Load("SampleScene");
        Do("wait 0.1");
        // Survive keeps the run alive for the full 20 seconds sampled below.
        Survive();
        List<float> points = new List<float>();
        int cars = 0;
        Dictionary<GameObject, float> lastY = new Dictionary<GameObject, float>();
        for (int i = 0; i < 200; i++)
        {
            Do("wait 0.1");
            foreach (GameObject o in Engine.Objects.Where(o => Spawned.Contains(o.tag)))
            {
                float y = o.transform.position.y;
                Assert.True(y > -11);
                // An object not yet seen is a new spawn, so its x is recorded once.
                if (!lastY.ContainsKey(o))
                {
                    points.Add(o.transform.position.x);
                    cars += o.tag == "car" ? 1 : 0;
                }
                else if (o.tag == "car")
                {
                    // Over a 0.1 s step, cars must fall 18.9–25.1 units per second and speed
                    // pickups 28 to one decimal; fuel speed is not checked.
                    Assert.InRange((lastY[o] - y) / 0.1f, 18.9f, 25.1f);
                }
                else if (o.tag != "fuel")
                {
                    Assert.Equal(28, (lastY[o] - y) / 0.1f, 1);
                }
                lastY[o] = y;
            }
        }
        // 200 steps of 0.1 s make 20 seconds, in which exactly 21 cars must appear.
        Assert.Equal(21, cars);
        Assert.All(points, x => Assert.Contains(x, Lanes));
        // Zip pairs each spawn x with the one before it, so no two spawns in a row share a lane.
        Assert.All(points.Skip(1).Zip(points), p => Assert.NotEqual(p.First, p.Second));
    }

    [Fact]
    public void CrashStopsEverythingAndShowsTheGameOverPanel()
    {
        Engine.Load("SampleScene");
        Crash();
        Assert.False(GameObject.Find("player").GetComponent<SpriteRenderer>().enabled);
        Assert.NotNull(GameObject.Find("explosion"));
        Assert.True(Playing("explosion"));
        Assert.False(Playing("motor") || Playing("level1 song"));
        Assert.Null(GameObject.Find("police light"));
        int score = (int)Find<ScoreMannager>().GetScore();
        Assert.Equal("SCORE: " + score, Text("game over score"));
        Assert.Equal("HIGHSCORE: " + score, Text("game over high score"));
        Assert.Equal(score, PlayerPrefs.GetInt("HighScore"));

        // Positions are sampled right after the crash. A right press and twelve seconds later they
        // must be unchanged, so steering, traffic, road and chase have all stopped.
        float car = Y("car"), road = Y("road 1"), icon = X("police icon");
        Do("right", "wait 12");
        Assert.Equal((-1.68f, car, road, icon), (X("player"), Y("car"), Y("road 1"), X("police icon")));
        Assert.Single(GameObject.FindGameObjectsWithTag("car"));
        Assert.Equal("SCORE:" + score, Text("score"));
        // Fuel still at 1 shows the drain stopped too.
        Assert.Equal(1, Find<PlayerController>().fuel);
    }

    [Fact]
    public void PoliceGainOnLowFuelAndEndTheRun()
    {
        Engine.Load("SampleScene");
        Do("wait 0.5");
        Find<SpawnMannager>().Stop();
        // With spawns stopped, at fuel 1 the icon gap shrinks by 4 − 2.019 ≈ 1.98 a second; at
        // fuel 3 it grows by 2.019 − 1.8 ≈ 0.22, both to one decimal.
        float gap = X("biker icon") - X("police icon");
        Do("wait 1");
        Assert.Equal(gap - (4 - 2.019f), X("biker icon") - X("police icon"), 1);
        Find<PlayerController>().fuel = 3;
        gap = X("biker icon") - X("police icon");
        Do("wait 1");
        Assert.Equal(gap + (2.019f - 1.8f), X("biker icon") - X("police icon"), 1);

        Find<PlayerController>().fuel = 1;
        // The loop waits until the icons are within one unit; the car dropped then must be cleared
        // when the police catch up.
        while (X("biker icon") - X("police icon") > 1)
        {
            Do("wait 0.1");
        }
        Drop("Cars", "car", 5.37f, 10);
        while (!Find<Persecution>().catchUP)
        {
            Do("wait 0.05");
        }
        Assert.True(Playing("siren"));
        Assert.NotNull(GameObject.Find("police"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("car"));
        // After the catch the bike can still steer. The panel is absent at 2.8 s and present by
        // 3.1 s.
        Do("right", "wait 2.8");
        Assert.Equal(-1.68f, X("player"));
        Assert.Null(GameObject.Find("game over"));
        Do("wait 0.3");
        Assert.NotNull(GameObject.Find("game over"));

        Engine.Load("SampleScene");
        Do("wait 0.1");
        // On a fresh run, picking speedDown also sets off the siren.
        Pick("speedDown");
        Assert.True(Playing("siren"));
    }

    [Fact]
    public void PauseFreezesTheRideUntilResumedOrLeft()
    {
        Engine.Load("SampleScene");
        // Space pauses after one second, so two paused seconds leave the score at 15.
        Do("wait 1", "Space", "wait 2");
        Assert.Equal(0, Time.timeScale);
        Assert.False(Playing("motor") || Playing("level1 song"));
        Assert.Equal(Text("score"), Text("pause score"));
        Assert.Equal("HIGHSCORE: 0", Text("pause high score"));
        Assert.Equal("SCORE:15", Text("score"));

        Do("Return");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("pause"));
        Assert.True(Playing("motor") && Playing("level1 song"));

        // Exit and Escape from the pause panel both reach the menu with the time scale back at 1.
        Do("Space", "click ExitBtn");
        Assert.Equal(("MainMenu", 1f), (Scene(), Time.timeScale));
        Engine.Load("SampleScene");
        Do("wait 0.1", "Space", "Escape");
        Assert.Equal(("MainMenu", 1f), (Scene(), Time.timeScale));
    }

    [Fact]
    public void LevelsRiseEachMinuteAndTheFifthEndsWithTheFinalScore()
    {
        Engine.Load("SampleScene");
        Do("wait 0.1");
        Assert.Equal(-2.8f, Y("road 1"), 1);
        Survive();

        // Sixty seconds reach level 2. The title fades in and the new song plays; after 2.5 s the
        // two road tiles are a transition and a level-2 road in either order, and 1.3 s later both
        // are level-2.
        Do("wait 60");
        Assert.Equal("LEVEL 2", Text("level title"));
        Assert.Equal("FadeIn", Find<Animator>().state);
        Assert.True(Playing("level2 song"));
        Do("wait 2.5");
        Assert.Equal("FadeOut", Find<Animator>().state);
        Assert.Equal(new[] { "level2 road", "transition 2" }, new[] { Sprite("road 1"), Sprite("road 2") }.OrderBy(s => s));
        Do("wait 1.3");
        Assert.Equal(new[] { "level2 road", "level2 road" }, new[] { Sprite("road 1"), Sprite("road 2") });

        // One level a minute, so 180 more seconds reach level 5.
        Do("wait 180");
        Assert.Equal("LEVEL 5", Text("level title"));
        HashSet<GameObject> cars = new HashSet<GameObject>(GameObject.FindGameObjectsWithTag("car")), before = cars.ToHashSet();
        // In 45 steps of 0.1 s, i.e. 4.5 seconds, 8 to 10 new cars must appear.
        for (int i = 0; i < 45; i++)
        {
            Do("wait 0.1");
            cars.UnionWith(GameObject.FindGameObjectsWithTag("car"));
        }
        Assert.InRange(cars.Count - before.Count, 8, 10);

        // Seventy more seconds end level 5 on GameOverScreen, which shows the score saved under
        // "score" as both score and best.
        Do("wait 70");
        Assert.Equal("GameOverScreen", Scene());
        int score = PlayerPrefs.GetInt("score");
        Assert.True(score > 4000);
        Assert.Equal("SCORE: " + score, Text("score"));
        Assert.Equal("BEST SCORE: " + score, Text("best score"));
        Do("Escape");
        Assert.Equal("MainMenu", Scene());
    }

    [Fact]
    public void GameOverPanelRestartsOrGoesToTheMenu()
    {
        // A stored 1000 is above the crash score, so the panel shows it and it stays saved.
        PlayerPrefs.SetInt("HighScore", 1000);
        Engine.Load("SampleScene");
        Crash();
        Assert.Equal("HIGHSCORE: 1000", Text("game over high score"));
        Assert.Equal(1000, PlayerPrefs.GetInt("HighScore"));
        // Return restarts the scene with the bike visible and no panel; after a second crash,
        // Escape goes to the menu.
        Do("Return", "wait 0.1");
        Assert.Equal("SampleScene", Scene());
        Assert.True(GameObject.Find("player").GetComponent<SpriteRenderer>().enabled);
        Assert.Null(GameObject.Find("game over"));
        Crash();
        Do("Escape");
        Assert.Equal("MainMenu", Scene());
    }
}
