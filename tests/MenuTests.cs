/*
 * Holds the base class that gives every test a fresh scene, and the menu tests. Parallel runs are
 * turned off for the assembly because Host, Time, Input, PlayerPrefs and the scripts' flags are
 * all statics, so tests running at once would share one scene. The SceneTest constructor puts
 * those statics back to their defaults before each test, and Run turns seconds into whole frames.
 * The menu tests check the intro and menu timers, menu switching, the settings toggles and the
 * SceneGameManager1 and veldarix scripts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh scene, with the scripts' shared flags at their defaults.
/// </summary>
public abstract class SceneTest
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every one. The static flags
    /// are set back because earlier tests change them and Host.Reset does not touch them.
    /// </summary>
    protected SceneTest()
    {
        Host.Reset("test");
        Menu_Change.BOOLsound = true;
        Menu_Change.BOOLmusic = true;
        SceneGameManager.Score = 0;
        SceneGameManager.ShowRewardAds = true;
    }

    /// <summary>
    /// Adds one component to a new object in the scene; its Awake runs during AddComponent.
    /// </summary>
    protected static T Make<T>(string name = "object") where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    protected static void Run(float seconds)
    {
        // Counts whole frames at 60 per second, truncated: Run(9.9f) is 594 frames and Run(0.2f)
        // is 12, so a check made after both stands at 10.1 s.
        Host.RunFrames((int)(seconds * 60));
    }

    protected static string ActiveScene => SceneManager.GetActiveScene().name;
}

public class MenuTests : SceneTest
{
    /// <summary>
    /// The Canvas comes first and is disabled, since Menu.IsOpen reads it and each menu should
    /// start closed.
    /// </summary>
    static Menu MakeMenu()
    {
        var canvas = Make<Canvas>("menu");
        canvas.enabled = false;
        return canvas.gameObject.AddComponent<Menu>();
    }

    /// <summary>
    /// The load is expected between 9.9 s and 10.1 s. The active scene only changes at the end of
    /// the frame in which LoadScene was called.
    /// </summary>
    [Fact]
    public void IntroLoadsBlankAfterTenSeconds()
    {
        Make<StartAnimationScripot>();
        Run(9.9f);
        Assert.Equal("test", ActiveScene);
        Run(0.2f);
        Assert.Equal("blank", ActiveScene);
    }

    [Fact]
    public void ShowMenuSwitchesMenusAndUpdateKeepsTheCurrentOneOpen()
    {
        Menu main = MakeMenu(), options = MakeMenu();
        var manager = Make<MenuManager>();
        // CurrentMenu is private, so it is set by reflection before the first frame.
        Host.SetField(manager, "CurrentMenu", main);
        Host.RunFrame();
        Assert.True(main.IsOpen);

        manager.showMenu(options);
        Assert.False(main.GetComponent<Canvas>().enabled);
        Assert.True(options.GetComponent<Canvas>().enabled);
        // Closing the current menu by hand: the next frame's Update is expected to open it again
        // while main stays closed.
        options.IsOpen = false;
        Host.RunFrame();
        Assert.True(options.IsOpen);
        Assert.False(main.IsOpen);
    }

    [Fact]
    public void MenuMusicPlaysFromAwakeAndFollowsTheMusicFlagOncePerChange()
    {
        var music = Make<AudioSource>("menu manager");
        var manager = music.gameObject.AddComponent<MenuManager>();
        Host.SetField(manager, "CurrentMenu", MakeMenu());
        // No frame has run yet, so the music must have started in Awake, during AddComponent.
        Assert.True(music.isPlaying);

        Menu_Change.BOOLmusic = false;
        Host.RunFrame();
        Assert.False(music.isPlaying);
        // Playing by hand while the flag stays false: the next frame must not stop it again, so
        // the manager acts only when the flag changes.
        music.Play();
        Host.RunFrame();
        Assert.True(music.isPlaying);

        // Stopped by hand and the flag set back to true: the change alone must start the music.
        music.Stop();
        Menu_Change.BOOLmusic = true;
        Host.RunFrame();
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void PlayLoadsBlankAfterOneSecond()
    {
        var manager = Make<MenuManager>();
        Host.SetField(manager, "CurrentMenu", MakeMenu());
        // Run(0.9f) is 54 frames and Run(0.2f) is 12 more, so the scene is checked on both sides
        // of the one-second mark.
        manager.LevelStarts();
        Run(0.9f);
        Assert.Equal("test", ActiveScene);
        Run(0.2f);
        Assert.Equal("blank", ActiveScene);
    }

    [Fact]
    public void QuitAsksToQuitAfterHalfASecond()
    {
        var manager = Make<MenuManager>();
        Host.SetField(manager, "CurrentMenu", MakeMenu());
        // Application.Quit only sets QuitRequested here, so the test reads that flag before and
        // after half a second.
        manager.Quit();
        Run(0.4f);
        Assert.False(Host.QuitRequested);
        Run(0.2f);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void SettingsFlipLabelsAndFlagsAndSaveThem()
    {
        var click = Make<AudioSource>("settings");
        var settings = click.gameObject.AddComponent<Menu_Change>();
        var sound = Make<Text>("sound label");
        var music = Make<Text>("music label");
        sound.text = "Sound ON";
        music.text = "Music ON";
        Host.SetField(settings, "sound", sound);
        Host.SetField(settings, "music", music);
        // One frame lets Start run before the toggles are clicked.
        Host.RunFrame();

        // Each toggle is expected to flip its label, its static flag and its saved string
        // together; the saved strings are False and True, which the zone tests also use.
        settings.SoundOnOROff();
        settings.MusicOnOROff();
        Host.RunFrame();
        Assert.Equal(("Sound Off", "Music Off"), (sound.text, music.text));
        Assert.False(Menu_Change.BOOLsound || Menu_Change.BOOLmusic);
        Assert.Equal(("False", "False"), (PlayerPrefs.GetString("sound"), PlayerPrefs.GetString("music")));

        settings.SoundOnOROff();
        settings.MusicOnOROff();
        Host.RunFrame();
        Assert.Equal(("Sound ON", "Music ON"), (sound.text, music.text));
        Assert.True(Menu_Change.BOOLsound && Menu_Change.BOOLmusic);
        Assert.Equal(("True", "True"), (PlayerPrefs.GetString("sound"), PlayerPrefs.GetString("music")));

        // The click sound is the AudioSource on the settings object.
        settings.PlayAudio();
        Assert.True(click.isPlaying);
    }

    /// <summary>
    /// The Character is a bare object. After 3 frames the text reads 3; once it is inactive the
    /// count stays, timeScale is 0 and the ads canvas is on. With timeScale 0, deltaTime is 0, so
    /// the clock stops too.
    /// </summary>
    [Fact]
    public void PrototypeLevelCountsWhileTheCharacterIsActiveAndFreezesWhenNot()
    {
        var character = new GameObject("character");
        var manager = Make<SceneGameManager1>("manager");
        manager.Character = character;
        manager.ShowScore = Make<Text>();
        manager.AdsMenu = Make<Canvas>();
        Host.RunFrames(3);
        Assert.Equal("3", manager.ShowScore.text);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(manager.AdsMenu.enabled);

        character.SetActive(false);
        Host.RunFrames(2);
        Assert.Equal("3", manager.ShowScore.text);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(manager.AdsMenu.enabled);
    }

    [Fact]
    public void PrototypeLevelReloadsOnRAndRestartLoadsLevelStart()
    {
        var manager = Make<SceneGameManager1>("manager");
        manager.Character = new GameObject("character");
        manager.ShowScore = Make<Text>();
        manager.AdsMenu = Make<Canvas>();
        string loaded = null;
        // Subscribed after the constructor's Reset, which clears SceneLoaded; the handler records
        // the name that each load brings.
        Host.SceneLoaded += scene => loaded = scene;
        // R is expected to reload the active scene, named test here.
        Host.PressKey(KeyCode.R);
        Host.RunFrame();
        Assert.Equal("test", loaded);

        manager.Restart();
        Host.RunFrame();
        Assert.Equal("LevelStart", loaded);
    }

    [Fact]
    public void PrototypeBodyIsPushedUpHarderAsTimeGoesOnWhileTheMouseIsHeld()
    {
        var body = Make<Rigidbody>("body");
        body.gameObject.AddComponent<veldarix>();
        // Two seconds without the mouse held must give no push at all.
        Run(2f);
        Assert.Equal(0f, body.velocity.y);

        Host.HoldMouse(true);
        // Time.time read before the frame equals what the frame's Update sees, because RunFrame
        // advances the clock only after the Updates and coroutines.
        float time = Time.time;
        Host.RunFrame();
        Assert.Equal(3f * time * 2f * Time.deltaTime, body.velocity.y, 4);

        // After a reload the push starts afresh from the scene's load.
        SceneManager.LoadScene("test");
        // The load takes effect at the end of this frame and clears every object, the old body
        // included, so a new body is made. The mouse stays held, as only Reset releases it.
        Host.RunFrame();
        body = Make<Rigidbody>("body");
        body.gameObject.AddComponent<veldarix>();
        Run(1f);
        // Counted from the load, t in Update takes the values 0, 1/60, …, 59/60 over Run(1f)'s 60
        // frames, each frame adding 3 * t * 2 * (1/60) = 0.1 * t. The sum is 0.1 * (0 + 1 + … +
        // 59) / 60 = 0.1 * 1770 / 60 = 2.95.
        Assert.Equal(2.95f, body.velocity.y, 2);
    }
}
