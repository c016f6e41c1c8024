// Plays Unity's part: builds the menu and level scenes as a scene file would, runs frames and
// gives input, so the game's own scripts run from the menu to game over.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Runs as top-level statements. The handler added after Reset builds the level each time the blank
// scene loads, and the local functions at the end assemble objects in the order a scene would.
// Menu steps call the menu scripts' button methods directly and run a frame after each, so that
// Update sees the change. Level steps wait out frames, hold touches and deliver trigger and
// collision messages by hand. The run ends by stepping frames until a game-over canvas turns on.
Host.Reset("LevelStart");
GameObject player = null;
SceneGameManager game = null;
// Reset clears SceneLoaded, so this handler must be added after it. It fires inside RunFrame once
// a load has cleared the old objects, which is when the level's objects must be made.
Host.SceneLoaded += scene =>
{
    Console.WriteLine($"Scene \"{scene}\" loaded");
    if (scene == "blank")
    {
        BuildLevel();
    }
};

// The menu scene.
var menuMusic = new GameObject("Menu manager").AddComponent<AudioSource>();
// The AudioSource is added first because Attach sends Awake at once, and the menu tests expect the
// manager's music to be playing straight after it is added.
var manager = menuMusic.gameObject.AddComponent<MenuManager>();
Menu mainMenu = MakeMenu("Main menu"), optionsMenu = MakeMenu("Options menu");
// CurrentMenu is private, so it is set by reflection, and it must be set before the first frame
// lets the manager's Update open it.
Host.SetField(manager, "CurrentMenu", mainMenu);
var settings = new GameObject("Settings").AddComponent<Menu_Change>();
settings.gameObject.AddComponent<AudioSource>();
Text soundLabel = Label("Sound ON"), musicLabel = Label("Music ON");
Host.SetField(settings, "sound", soundLabel);
Host.SetField(settings, "music", musicLabel);
// The first frame sends Start to every script; the second gives them an ordinary Update.
Host.RunFrames(2);
Console.WriteLine($"Main menu open: {mainMenu.IsOpen}; menu music playing: {menuMusic.isPlaying}");

manager.showMenu(optionsMenu);
Host.RunFrame();
Console.WriteLine($"Options clicked: options open {optionsMenu.IsOpen}, main open {mainMenu.IsOpen}");
// Each toggle is followed by a frame, because the menu tests show the music following the flag in
// the manager's Update, not at the click.
settings.PlayAudio();
settings.MusicOnOROff();
Host.RunFrame();
Console.WriteLine($"\"{musicLabel.text}\": menu music playing {menuMusic.isPlaying}, saved music \"{PlayerPrefs.GetString("music")}\"");
settings.MusicOnOROff();
Host.RunFrame();
Console.WriteLine($"\"{musicLabel.text}\": menu music playing {menuMusic.isPlaying}, saved music \"{PlayerPrefs.GetString("music")}\"");

Console.WriteLine("Play clicked");
manager.LevelStarts();
// LevelStarts asks for the blank scene after one second, which is 60 frames of 1/60 s. The 61st
// frame gives a margin, and the load then clears the menu and raises SceneLoaded.
Host.RunFrames(61);

// The level: past the four-second grace, then steered by touch.
Host.RunFrames(250);
Console.WriteLine($"Player tag after 250 frames of the level: {player.tag}");
var body = player.GetComponent<Rigidbody>();
// One touch is on the right of the screen and one on the left; the level tests expect the first to
// push upward and the second downward.
foreach (var touch in new[] { new Vector2(900f, 200f), new Vector2(200f, 400f) })
{
    float before = body.velocity.y;
    Host.Touch(touch);
    Host.RunFrame();
    Console.WriteLine($"Touch at ({touch.x}, {touch.y}): upward velocity {before} -> {body.velocity.y}");
}
// Passing no positions lifts every touch, so later frames get no push.
Host.Touch();

// This is the section that delectScript placed at the level's start, found by its clone name.
var placed = Host.Objects.First(o => o.name == "Section(Clone)");
Console.WriteLine($"First section at {placed.transform.position}, rotation {placed.transform.rotation.eulerAngles}");
// Host has no physics, so messages are delivered by hand. Every component on the section gets this
// message, so both its spawner and its music zone react.
placed.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
// New objects are appended to Host.Objects, so the last one is the section the spawner just made.
var spawned = Host.Objects.Last();
Console.WriteLine($"Player entered it: {spawned.name} spawned at {spawned.transform.position}, rotation {spawned.transform.rotation.eulerAngles}");
Console.WriteLine($"Section music playing: {placed.GetComponent<AudioSource>().isPlaying}");
placed.SendMessage("OnTriggerExit", player.GetComponent<Collider>());
Console.WriteLine($"Player left it: section music playing {placed.GetComponent<AudioSource>().isPlaying}");
Host.RunFrames(30);

// The key counts as down for one frame only, since RunFrame clears keysDown at its end.
Host.PressKey(KeyCode.Escape);
Host.RunFrame();
Console.WriteLine($"Escape: paused {game.ResumeMenu.enabled} at {game.ShowScore.text}");
Host.RunFrames(30);
Console.WriteLine($"Half a second later: {game.ShowScore.text}");
Host.PressKey(KeyCode.Escape);
Host.RunFrame();
Host.RunFrames(30);
Console.WriteLine($"Escape: paused {game.ResumeMenu.enabled}, {game.ShowScore.text}");

Console.WriteLine("The player hits the obstacle in the new section");
// The spawned section carries the OpticalScript copied from its prefab. The loop then runs frames
// until the game manager shows one of its two game-over canvases.
spawned.SendMessage("OnCollisionEnter", new Collision(player));
while (!game.AdsMenu.enabled && !game.NormalMenu.enabled)
{
    Host.RunFrame();
}
// Time.time counts from Reset, not from the level's load, so the menu's seconds are included.
Console.WriteLine($"Game over after {Time.time:0.0} s: {game.ShowScore.text}, ads menu shown {game.AdsMenu.enabled}, best saved {PlayerPrefs.GetInt("score")}");

// The Canvas is added and disabled before Menu, since Menu.IsOpen reads that Canvas and each menu
// should start closed. Host.Objects.Last() is the object just made.
Menu MakeMenu(string name)
{
    new GameObject(name).AddComponent<Canvas>().enabled = false;
    return Host.Objects.Last().AddComponent<Menu>();
}

Text Label(string text)
{
    var label = new GameObject(text).AddComponent<Text>();
    label.text = text;
    return label;
}

// Builds in code what the level scene would hold. Components go on before the scripts that may
// look them up in Awake, since each add sends Awake at once.
void BuildLevel()
{
    player = new GameObject("Character");
    player.transform.position = new Vector3(-20f, 0f, 0f);
    player.AddComponent<Rigidbody>();
    player.AddComponent<AudioSource>();
    player.AddComponent<Animator>();
    player.AddComponent<Collider>();
    player.AddComponent<CharacterScript>();

    game = new GameObject("Game manager").AddComponent<SceneGameManager>();
    game.AdsLoadingMenu = new GameObject("Ads loading").AddComponent<Canvas>();
    game.AdsMenu = new GameObject("Ads menu").AddComponent<Canvas>();
    game.NormalMenu = new GameObject("Game over menu").AddComponent<Canvas>();
    game.ResumeMenu = new GameObject("Pause menu").AddComponent<Canvas>();
    game.ShowScore = new GameObject("Score").AddComponent<Text>();

    // Host.Prefab objects stay out of the scene, so they get no Awake, Start or Update until a
    // copy is instantiated. Each copy is named after its prefab with (Clone) added.
    var section = Host.Prefab("Section");
    section.AddComponent<AudioSource>();
    section.AddComponent<GP1>().ScenePrefab = new[] { "A", "B", "C" }.Select(letter =>
    {
        var next = Host.Prefab("Section " + letter);
        next.AddComponent<OpticalScript>();
        return next;
    }).ToArray();
    section.AddComponent<GPAudio>();
    new GameObject("Level start").AddComponent<delectScript>().m_game = section;
}
