/*
 * Builds each scene in code and registers it with Engine under the name the game loads, so
 * Register must run before the first Engine.Load. Each builder creates named objects, adds the
 * game's components and wires them, through public fields or through Set, which also reaches
 * private fields by reflection. Helpers make placeholder sprites, clips, audio sources and texts.
 * SampleScene does the most wiring, linking the player, road, chase bar, score, pause and
 * game-over screens to the game manager.
 */
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// The game's five scenes, built in code as the scenes would hold them. Art and sound are blank
/// placeholders named after their use.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Register("Intro", Intro);
        Engine.Register("Layout", Layout);
        Engine.Register("MainMenu", Menu);
        Engine.Register("SampleScene", SampleScene);
        Engine.Register("GameOverScreen", GameOverScreen);
    }

    /// <summary>
    /// The intro's animation calls PlayAguila at 0.5 s and ToMainmenu at 3 s.
    /// </summary>
    static void Intro()
    {
        GameObject intro = new GameObject("intro");
        NextScene next = intro.AddComponent<NextScene>();
        next.aguila = Sound(intro, "eagle");
        // Both timers count from the moment the scene is built.
        next.Invoke("PlayAguila", 0.5f);
        next.Invoke("ToMainmenu", 3f);
    }

    static void Layout()
    {
        GameObject splash = new GameObject("splash");
        splash.AddComponent<Image>();
        Set(splash.AddComponent<Layout>(), "layouts", Arts("layout 1", "layout 2", "layout 3", "layout 4"));
    }

    static void Menu()
    {
        Slider slider = new GameObject("volume").AddComponent<Slider>();
        slider.value = 1;
        GameObject menu = new GameObject("menu");
        MainMenu main = menu.AddComponent<MainMenu>();
        main.insertCoin = Sound(menu, "insert coin");
        main.highScoreTxt = Text("personal best");
        main.numberScoreTxt = Text("best score");
        main.audioMixer = new AudioMixer { name = "mixer" };
        main.slide = slider;
        GameObject music = new GameObject("music");
        Sound(music, "menu song").Play();
        // SoundMenu and MainMenu get the same slider, so both read one value.
        music.AddComponent<SoundMenu>().volume = slider;
    }

    static void SampleScene()
    {
        GameObject manager = new GameObject("GameManager");
        GameMannager game = manager.AddComponent<GameMannager>();
        SpawnMannager spawn = manager.AddComponent<SpawnMannager>();
        AudioSource music = Sound(manager, "level1 song");
        // Four lanes at x -4.96, -1.68, 2.09 and 5.37, all at y 12; the index from Select numbers
        // them "spawn point 1" to "spawn point 4".
        Set(spawn, "spawnPoint", new[] { -4.96f, -1.68f, 2.09f, 5.37f }.Select((x, i) => Make("spawn point " + (i + 1), x, 12)).ToArray());
        // The truck carries the same "car" tag as the car, but its box is 2 by 5 instead of 2 by
        // 4.
        Set(spawn, "Cars", new[] { Prefab("car", "car", 2, 4), Prefab("truck", "car", 2, 5) });
        // The pickups are told apart by their tags, fuel, speedUp and speedDown, and each has a 1
        // by 1 box.
        Set(spawn, "gasoline", new[] { Prefab("fuel can", "fuel", 1, 1), Prefab("speed up", "speedUp", 1, 1), Prefab("speed down", "speedDown", 1, 1) });

        // The player starts in the second of the four spawn lanes.
        GameObject player = Make("player", -1.68f, -6);
        Sprite[] moto = Arts("moto left", "moto", "moto right");
        // moto[1] is the middle of the three sprites, between "moto left" and "moto right"; the
        // whole array goes to the controller further down.
        player.AddComponent<SpriteRenderer>().sprite = moto[1];
        Box(player, 1, 2.5f);
        // This source is added before the drift one, so GetComponent<AudioSource>() on the player
        // returns it.
        Sound(player, "pick up");
        PlayerController controller = player.AddComponent<PlayerController>();
        ScoreMannager score = player.AddComponent<ScoreMannager>();
        Set(player.AddComponent<playDrift>(), "drift", Sound(player, "drift"));
        GameObject sounds = Make("bike sounds");
        controller.motor = Sound(sounds, "motor");
        controller.motor.Play();

        GameObject background = Make("Background");
        BackgroundMovement road = background.AddComponent<BackgroundMovement>();
        Set(road, "transition", Arts("transition 2", "transition 3", "transition 4", "transition 5"));
        for (int level = 1; level <= 5; level++)
        {
            Set(road, "level" + level, Arts("level" + level + " road", "level" + level + " road"));
        }
        // The two tiles start 33.9 apart, and each gets a "top" child 33.9 above itself: road 1
        // top sits at (0, 33.9) and road 2 top at (0, 67.8).
        GameObject[] tiles = { Make("road 1", 0, 0), Make("road 2", 0, 33.9f) };
        foreach (GameObject tile in tiles)
        {
            tile.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "level1 road" };
            Make(tile.name + " top", 0, 33.9f, tile.transform);
        }
        // Each tile is handed the other tile's top. Find sees only active objects, and it works
        // here because the tops were just made and are active.
        Set(tiles[0].AddComponent<Reposition>(), "next", GameObject.Find("road 2 top").transform);
        Set(tiles[1].AddComponent<Reposition>(), "next", GameObject.Find("road 1 top").transform);

        GameObject chase = Make("chase bar", 0, 9);
        Persecution persecution = chase.AddComponent<Persecution>();
        GameObject policeEnd = Picture("police", 0, -10);
        // Hidden when the scene is built; an inactive object gets no Update and is not found by
        // Find.
        policeEnd.SetActive(false);
        Set(persecution, "biker", Picture("biker icon", 0, 9));
        Set(persecution, "police", Picture("police icon", -16, 9));
        Set(persecution, "player", controller);
        Set(persecution, "policeEnd", policeEnd);
        Set(persecution, "GM", game);
        Set(persecution, "audioSource", chase.AddComponent<AudioSource>());
        Set(persecution, "sirenes", new AudioClip { name = "siren" });

        Set(score, "scoreText", Text("score"));
        Set(score, "highScoreTxt", Text("high score"));
        Set(score, "player", controller);
        // Only the multiplier starts with text, "X1"; the other labels stay empty, and so
        // unprinted, until scripts fill them.
        Set(score, "multiplayerText", Text("multiplier", "X1"));
        GameObject speedometer = Make("speedometer", 7, -8);
        BikerVelocity velocity = speedometer.AddComponent<BikerVelocity>();
        Set(velocity, "Velocities", Arts("speedometer 0", "speedometer 1", "speedometer 2", "speedometer 3", "speedometer 4"));
        Set(velocity, "bikerVelocity", speedometer.AddComponent<Image>());
        ShowLevel title = Make("level title").AddComponent<ShowLevel>();
        title.anim = title.gameObject.AddComponent<Animator>();
        title.levelTxt = title.gameObject.AddComponent<TMP_Text>();

        GameObject pauseScreen = Make("pause");
        Pause pause = pauseScreen.AddComponent<Pause>();
        Set(pause, "GM", game);
        Set(pause, "SM", score);
        // The pause texts are children of the pause object, so hiding that object hides them as
        // well.
        pause.scoreText = Text("pause score", "", pauseScreen.transform);
        pause.highScoreText = Text("pause high score", "", pauseScreen.transform);
        pauseScreen.SetActive(false);
        GameObject gameOverScreen = Make("game over");
        GameOver gameOver = gameOverScreen.AddComponent<GameOver>();
        gameOver.scoreText = Text("game over score", "", gameOverScreen.transform);
        gameOver.highScoreText = Text("game over high score", "", gameOverScreen.transform);
        gameOverScreen.SetActive(false);

        // As a child of the player, the explosion follows the player's position; it starts on its
        // first frame sprite and hidden.
        GameObject explosion = Make("explosion", 0, 0, player.transform);
        Sprite[] frames = Arts("explosion 1", "explosion 2", "explosion 3");
        SpriteRenderer render = explosion.AddComponent<SpriteRenderer>();
        render.sprite = frames[0];
        explotion animation = explosion.AddComponent<explotion>();
        Set(animation, "explo", frames);
        Set(animation, "render", render);
        explosion.AddComponent<ExplodeMannager>();
        explosion.SetActive(false);

        Set(controller, "exploAnim", explosion);
        Set(controller, "background", road);
        Set(controller, "bikerVelocity", velocity);
        Set(controller, "BikerExplode", Sound(sounds, "explosion"));
        Set(controller, "moto", moto);
        Set(game, "persecution", persecution);
        Set(game, "Player", controller);
        Set(game, "background", road);
        Set(game, "audios", music);
        // clips[n - 1] is the song of level n, from "level1 song" to "level5 song". The music
        // source at first holds a separate clip that is also named "level1 song".
        Set(game, "clips", Enumerable.Range(1, 5).Select(n => new AudioClip { name = "level" + n + " song" }).ToArray());
        Set(game, "motor", controller.motor);
        Set(game, "pauseScreen", pauseScreen);
        game.lights = new[] { Picture("police light", -8, 0), Picture("police light", 8, 0) };
        game.textAnim = title;
        game.gameOverScreen = gameOver;
    }

    static void GameOverScreen()
    {
        GameObject final = new GameObject("final score");
        final.AddComponent<FinalScore>().ScoreTxt = Text("score");
        final.AddComponent<BestScore>().highScoreTxt = Text("best score");
    }

    static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null)
    {
        GameObject o = new GameObject(name);
        // The parent is set before the position, so x and y are relative to it; with no parent
        // they are world coordinates.
        o.transform.parent = parent;
        o.transform.localPosition = new Vector2(x, y);
        return o;
    }

    static GameObject Picture(string name, float x, float y)
    {
        GameObject o = Make(name, x, y);
        o.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        return o;
    }

    /// <summary>
    /// A car or pickup: a sprite, a box and ObstaclesMovement, tagged.
    /// </summary>
    static GameObject Prefab(string name, string tag, float width, float height)
    {
        // Engine.Prefab keeps the object out of the scene's list, so it gets no frames and can't
        // be found; only the copies that Instantiate makes run.
        GameObject prefab = Engine.Prefab(name);
        prefab.tag = tag;
        prefab.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        Box(prefab, width, height);
        prefab.AddComponent<ObstaclesMovement>();
        return prefab;
    }

    static void Box(GameObject o, float width, float height)
    {
        // The size is a full width and height: a 2 by 4 box reaches 1 unit left and right and 2
        // units up and down from the object's position.
        o.AddComponent<Collider2D>().size = new Vector2(width, height);
    }

    static Sprite[] Arts(params string[] names)
    {
        // Each call makes new Sprite objects, so two sprites with the same name are still
        // different objects.
        return names.Select(n => new Sprite { name = n }).ToArray();
    }

    static AudioSource Sound(GameObject o, string clip)
    {
        AudioSource source = o.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    static TMP_Text Text(string name, string text = "", Transform parent = null)
    {
        TMP_Text t = Make(name, 0, 0, parent).AddComponent<TMP_Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Sets a field as the scene would, private [SerializeField] fields too.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        // With these flags GetField finds the type's own private fields, but not private fields of
        // a base class. A missing name returns null, and SetValue then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
