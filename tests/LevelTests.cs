/*
 * Tests for the level scripts. Each builds only the objects that one script needs, in a fresh
 * scene from SceneTest, and drives it with frames, touches, keys and hand-delivered messages.
 * Tagged makes a collider on a tagged object so a script can tell the player from other colliders.
 * MakeGameManager wires the UI references that SceneGameManager is given. CheckSpawner and
 * CheckZone reset the scene themselves because each runs several times inside one test. Timing
 * checks straddle each deadline, one run falling a tenth of a second short of it and the next
 * going past it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
    /// <summary>
    /// Makes an object named after its tag and returns its collider, which is what trigger messages
    /// pass. The tag is what lets the scripts tell the player from any other collider.
    /// </summary>
    static Collider Tagged(string tag)
    {
        var collider = Make<Collider>(tag);
        collider.gameObject.tag = tag;
        return collider;
    }

    /// <summary>
    /// Gives SceneGameManager its four canvases and its score Text. All start enabled, as
    /// Behaviour.enabled defaults to true.
    /// </summary>
    static SceneGameManager MakeGameManager()
    {
        var game = Make<SceneGameManager>("game manager");
        game.AdsLoadingMenu = Make<Canvas>();
        game.AdsMenu = Make<Canvas>();
        game.NormalMenu = Make<Canvas>();
        game.ResumeMenu = Make<Canvas>();
        game.ShowScore = Make<Text>();
        return game;
    }

    /// <summary>
    /// Two frames let Start and then an Update run. Assert.Single fails if a second copy of the
    /// section appears.
    /// </summary>
    [Fact]
    public void FirstSectionIsPlacedOnceAtSceneStart()
    {
        Make<delectScript>().m_game = Host.Prefab("section");
        Host.RunFrames(2);
        var section = Assert.Single(Host.Objects, o => o.name == "section(Clone)");
        Assert.Equal(new Vector3(1024.68f, 0f, 50f), section.transform.position);
        Assert.Equal(new Vector3(0f, 0f, 0f), section.transform.rotation.eulerAngles);
    }

    /// <summary>
    /// Each row names the spawner, the message it answers, the x position of its section, the x
    /// angle expected for prefabs A, B and C, and the y angle shared by all three. Only BB2Instant
    /// answers OnTriggerExit.
    /// </summary>
    [Fact]
    public void SpawnersPlaceOneOfThreeSectionsForThePlayerOnly()
    {
        CheckSpawner<GP1>("OnTriggerEnter", 1018.05f, new[] { 0f, 180f, 180f }, 0f);
        CheckSpawner<GP2>("OnTriggerEnter", 1021.5f, new[] { 180f, 0f, 180f }, 0f);
        CheckSpawner<GP3>("OnTriggerEnter", 1648.2f, new[] { 180f, 180f, 0f }, 0f);
        CheckSpawner<BB1Instant>("OnTriggerEnter", 1023.46f, new[] { 0f, 0f, 0f }, -90f);
        CheckSpawner<BB2Instant>("OnTriggerExit", 1168f, new[] { 0f, 0f, 0f }, -90f);
        CheckSpawner<BB3Instant>("OnTriggerEnter", 2044.27f, new[] { 0f, 0f, 0f }, -90f);
    }

    static void CheckSpawner<T>(string message, float x, float[] angleX, float angleY) where T : MonoBehaviour, new()
    {
        // Reset here, not only in the constructor, because this helper runs six times within one
        // test.
        Host.Reset("test");
        var player = Tagged("Player");
        var spawner = Make<T>("trigger");
        // ScenePrefab is set by reflection, as a scene file would set it, so it may be private on
        // some spawners.
        Host.SetField(spawner, "ScenePrefab", new[] { Host.Prefab("A"), Host.Prefab("B"), Host.Prefab("C") });
        Host.RunFrame();
        // This collider sits on an untagged object. The scene then holds the player, the trigger
        // and this rock, so a count of three shows that nothing was spawned.
        spawner.gameObject.SendMessage(message, Make<Collider>("rock"));
        Assert.Equal(3, Host.Objects.Count);

        // Sixty entries each add one section. If the pick among the three prefabs is random, a
        // given prefab is missed every time with chance (2/3)^60, about 3e-11, so the lookups
        // below can expect each of A, B and C.
        for (int i = 0; i < 60; i++)
        {
            spawner.gameObject.SendMessage(message, player);
        }
        Assert.Equal(63, Host.Objects.Count);
        for (int i = 0; i < 3; i++)
        {
            // A char plus a string concatenates, giving names such as A(Clone).
            var section = Host.Objects.First(o => o.name == "ABC"[i] + "(Clone)");
            Assert.Equal(new Vector3(x, 0f, 50f), section.transform.position);
            // Exact angles such as -90 can be compared because Quaternion.Euler in these engine
            // classes keeps the angles as given.
            Assert.Equal(new Vector3(angleX[i], angleY, 0f), section.transform.rotation.eulerAngles);
        }
    }

    /// <summary>
    /// Run(3.9f) is 234 frames and Run(0.2f) is 12 more, so the tag is checked at 3.9 s and again
    /// at 4.1 s after Reset.
    /// </summary>
    [Fact]
    public void PlayerIsTaggedAfterFourSecondsAndTouchesPushItUpOrDown()
    {
        var body = Make<Rigidbody>("character");
        var player = body.gameObject;
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        player.AddComponent<CharacterScript>();
        player.transform.position = new Vector3(-20f, 0f, 0f);
        Run(3.9f);
        Assert.Equal("Untagged", player.tag);
        Run(0.2f);
        Assert.Equal("Player", player.tag);

        // Velocity is zeroed before each touch, so the asserted value is the push of that single
        // frame: +2 for the right-hand touch and -2 for the left-hand one.
        foreach (var (touch, push) in new[] { (new Vector2(700f, 100f), 2f), (new Vector2(100f, 300f), -2f) })
        {
            body.velocity = new Vector3(0f, 0f, 0f);
            Host.Touch(touch);
            Host.RunFrame();
            Assert.Equal(push, body.velocity.y, 4);
        }
        // With no touch the velocity must stay zero and x must stay at -20, since the Rigidbody
        // here never moves the transform.
        Host.Touch();
        body.velocity = new Vector3(0f, 0f, 0f);
        Host.RunFrame();
        Assert.Equal(0f, body.velocity.y);
        Assert.Equal(-20f, player.transform.position.x);
    }

    [Fact]
    public void CollisionsPushHarderAndTheEdgeAndDeathAreHandled()
    {
        var body = Make<Rigidbody>("character");
        var player = body.gameObject;
        var animator = player.AddComponent<Animator>();
        var audio = player.AddComponent<AudioSource>();
        player.AddComponent<CharacterScript>();
        // One frame lets CharacterScript's Start run before messages arrive. SendMessage calls the
        // handlers at once, without a frame.
        Host.RunFrame();
        var rock = new Collision(new GameObject("rock"));

        // Each row gives the message, the touch, the expected push and whether the sound starts.
        // Pushes are 3, against the 2 of a free touch. Sound is expected on the first
        // OnCollisionEnter and on OnCollisionExit, but not on OnCollisionStay or the left-hand
        // OnCollisionEnter.
        foreach (var (message, touch, push, sound) in new[] {
            ("OnCollisionEnter", new Vector2(700f, 100f), 3f, true),
            ("OnCollisionStay", new Vector2(700f, 100f), 3f, false),
            ("OnCollisionExit", new Vector2(700f, 100f), 3f, true),
            ("OnCollisionEnter", new Vector2(100f, 300f), -3f, false) })
        {
            // Zeroing the velocity and stopping the sound before each row leaves only that
            // message's effect to check.
            body.velocity = new Vector3(0f, 0f, 0f);
            audio.Stop();
            Host.Touch(touch);
            player.SendMessage(message, rock);
            Assert.Equal(push, body.velocity.y, 4);
            Assert.Equal(sound, audio.isPlaying);
        }

        Host.Touch();
        // From x = -50, one frame is expected to leave the player at -39.9 with no sound playing.
        player.transform.position = new Vector3(-50f, 0f, 0f);
        Host.RunFrame();
        Assert.Equal(-39.9f, player.transform.position.x, 4);
        Assert.False(audio.isPlaying);
        animator.SetBool("IsDeath", true);
        Host.RunFrame();
        Assert.True(audio.isPlaying);
        // Run(0.5f) is 30 frames. audio.time counts from the last Play, so a value above 0.4 shows
        // the death sound is not restarted every frame.
        Run(0.5f);
        Assert.True(audio.time > 0.4f);
    }

    [Fact]
    public void ObstacleKillsTheTaggedPlayerOneSecondAfterTheHit()
    {
        // Output is captured because Host prints a script's exception instead of throwing. The
        // final assertion is therefore how a thrown exception would fail this test.
        var output = new StringWriter();
        System.Console.SetOut(output);
        var player = Tagged("Player").gameObject;
        var animator = player.AddComponent<Animator>();
        var obstacle = Make<OpticalScript>("obstacle").gameObject;
        Host.RunFrame();
        // A hit from an object other than the player must not kill it, even two seconds later.
        obstacle.SendMessage("OnCollisionEnter", new Collision(new GameObject("rock")));
        Run(2f);
        Assert.False(animator.GetBool("IsDeath"));
        Assert.NotNull(GameObject.FindGameObjectWithTag("Player"));

        // IsDeath is set during the message. The object should then go between 0.9 s and 1.1 s
        // later; once Destroy's removal runs at a frame's end, the tag search finds nothing.
        obstacle.SendMessage("OnCollisionEnter", new Collision(player));
        Assert.True(animator.GetBool("IsDeath"));
        Run(0.9f);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Player"));
        Run(0.2f);
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
        Assert.DoesNotContain("Exception", output.ToString());
    }

    /// <summary>
    /// The score is still 0 after 5 frames and reads Score 1 after 15. With increasingScore and
    /// Score both at 500, twelve more frames bring it to Score 502.
    /// </summary>
    [Fact]
    public void ScoreClimbsAtItsBandsRateAndEscapePausesAndResumes()
    {
        Tagged("Player");
        var game = MakeGameManager();
        Host.RunFrames(5);
        Assert.Equal(0, SceneGameManager.Score);
        Host.RunFrames(10);
        Assert.Equal("Score 1", game.ShowScore.text);
        Host.SetField(game, "increasingScore", 500f);
        SceneGameManager.Score = 500;
        Host.RunFrames(12);
        Assert.Equal("Score 502", game.ShowScore.text);
        Assert.False(game.AdsMenu.enabled || game.NormalMenu.enabled);

        // Escape shows the pause canvas, sets DisableOrEnable to 0 and holds the score for 20
        // frames. A second Escape hides the canvas, sets the flag back to 1 and lets the score
        // climb again.
        Host.PressKey(KeyCode.Escape);
        Host.RunFrame();
        Assert.True(game.ResumeMenu.enabled);
        Assert.Equal(0, SceneGameManager.DisableOrEnable);
        int paused = SceneGameManager.Score;
        Host.RunFrames(20);
        Assert.Equal(paused, SceneGameManager.Score);

        Host.PressKey(KeyCode.Escape);
        Host.RunFrame();
        Assert.False(game.ResumeMenu.enabled);
        Assert.Equal(1, SceneGameManager.DisableOrEnable);
        Host.RunFrames(20);
        Assert.True(SceneGameManager.Score > paused);
    }

    /// <summary>
    /// The player is tagged Player2 here. Once it is destroyed, the game should end within ten
    /// frames, keep the score at 9, raise the saved best from 5 to 9 and show the ads menu, since
    /// ShowRewardAds is true.
    /// </summary>
    [Fact]
    public void GameOverFreezesTheScoreKeepsTheBestAndShowsAMenu()
    {
        var second = Tagged("Player2").gameObject;
        var game = MakeGameManager();
        PlayerPrefs.SetInt("score", 5);
        Host.SetField(game, "increasingScore", 9f);
        SceneGameManager.Score = 9;
        Host.RunFrames(3);
        Assert.Equal("Score 9", game.ShowScore.text);
        Assert.False(game.AdsMenu.enabled);

        Object.Destroy(second);
        Host.RunFrames(10);
        Assert.Equal("Score 9", game.ShowScore.text);
        Assert.Equal(9, PlayerPrefs.GetInt("score"));
        Assert.True(game.AdsMenu.enabled);
        Assert.False(game.NormalMenu.enabled);

        // A saved best of 50 must not be overwritten by the score of 9. With ShowRewardAds false,
        // Escape should swap the ads menu for the normal game-over menu and leave the ads loading
        // canvas off.
        PlayerPrefs.SetInt("score", 50);
        SceneGameManager.ShowRewardAds = false;
        Host.PressKey(KeyCode.Escape);
        Host.RunFrame();
        Assert.Equal(50, PlayerPrefs.GetInt("score"));
        Assert.True(game.NormalMenu.enabled);
        Assert.False(game.AdsMenu.enabled);
        Assert.False(game.AdsLoadingMenu.enabled);
    }

    /// <summary>
    /// GPAudio does not restart its music on OnTriggerStay, while GPAudio1, checked with a Player2
    /// collider, does. Half a second later, a further stay must not restart it, so audio.time has
    /// kept counting past 0.4.
    /// </summary>
    [Fact]
    public void MusicZonesPlayWhileThePlayerIsInside()
    {
        CheckZone<DarkBackG>("Player", "music", true);
        var stay = CheckZone<GPAudio>("Player", "music", true);
        Assert.False(stay.isPlaying);
        stay = CheckZone<GPAudio1>("Player2", "music", true);
        Assert.True(stay.isPlaying);
        Run(0.5f);
        stay.gameObject.SendMessage("OnTriggerStay", GameObject.FindGameObjectWithTag("Player2").GetComponent<Collider>());
        Assert.True(stay.time > 0.4f);
    }

    /// <summary>
    /// All four zones play when the player enters; only Lesser and RockRotation are expected to
    /// stop when the player leaves.
    /// </summary>
    [Fact]
    public void SoundZonesPlayWhenThePlayerEnters()
    {
        CheckZone<Lesser>("Player", "sound", true);
        CheckZone<RockRotation>("Player", "sound", true);
        CheckZone<LesserDoor>("Player", "sound", false);
        CheckZone<RockGate>("Player", "sound", false);
    }

    /// <summary>Returns the zone's audio after the player stays inside once more.</summary>
    static AudioSource CheckZone<T>(string tag, string setting, bool stopsOnExit) where T : MonoBehaviour, new()
    {
        // Reset because one test calls this helper several times.
        Host.Reset("test");
        var player = Tagged(tag);
        var audio = Make<AudioSource>("zone");
        var zone = audio.gameObject;
        zone.AddComponent<T>();
        Host.RunFrame();
        // Entering while the setting is False, and a rock entering once it is True, must both
        // leave the audio silent. The setting is read from PlayerPrefs at the moment of entry.
        PlayerPrefs.SetString(setting, "False");
        zone.SendMessage("OnTriggerEnter", player);
        PlayerPrefs.SetString(setting, "True");
        zone.SendMessage("OnTriggerEnter", Make<Collider>("rock"));
        Assert.False(audio.isPlaying);

        zone.SendMessage("OnTriggerEnter", player);
        Assert.True(audio.isPlaying);
        zone.SendMessage("OnTriggerExit", player);
        Assert.Equal(!stopsOnExit, audio.isPlaying);
        // Stopped by hand, so the returned isPlaying shows only whether OnTriggerStay started it
        // again.
        audio.Stop();
        zone.SendMessage("OnTriggerStay", player);
        return audio;
    }
}
