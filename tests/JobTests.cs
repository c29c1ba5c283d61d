/*
 * Scripted xUnit checks that drive the game through Play.Run command lines ("click", "touch",
 * "wait", "key", "mouse", "load") and then read back scene objects, PlayerPrefs, Time, static
 * Constants and captured console output. xUnit builds a fresh JobTests for every test, so the
 * constructor captures Console and calls Play.Begin before each one. Host, PlayerPrefs, Time and
 * the console writer are static and shared, which is why test parallelization is switched off for
 * the assembly.
 */
using System;
using System.IO;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	/// <summary>
	/// Receives everything written to Console during one test, so Said can count output lines such
	/// as OpenURL calls or ad requests.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public JobTests()
	{
		Console.SetOut(log);
		Play.Begin();
	}

	static void Run(params string[] lines) => Array.ForEach(lines, Play.Run);
	/// <summary>
	/// Only active objects match, so Assert.Null(Go(x)) means nothing active is named x, and Get on
	/// such a name throws.
	/// </summary>
	static GameObject Go(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	static T Get<T>(string name) => Go(name).GetComponent<T>();
	/// <summary>
	/// Unlike Go, this counts inactive objects too, so a hidden duplicate menu would still make the
	/// count 2.
	/// </summary>
	static int Count(string name) => Host.objects.Count(g => g.name == name);
	static Vector3 At(string name) => Go(name).transform.position;
	static void Near(double expected, double actual, double by) => Assert.InRange(actual, expected - by, expected + by);
	static string Scene => SceneManager.GetSceneAt(0).name;
	/// <summary>
	/// Music volume, listener volume and the two button sprite names, joined by spaces.
	/// </summary>
	static string Menu => $"{Get<AudioSource>("MenuMusic").volume} {AudioListener.volume} {Get<Image>("MusicButton").sprite} {Get<Image>("SoundButton").sprite}";
	static bool Kinematic => Get<Rigidbody>("Car").isKinematic;
	int Said(string text) => log.ToString().Split('\n').Count(l => l.Contains(text));

	static void Level(int n)
	{
		// Stores n - 1 before selecting level n; Level(2), for example, stores 1.
		PlayerPrefs.SetInt("unlocklevels", n - 1);
		Run("click Play", "click SelectLevel " + n, "wait 0.1");
	}

	[Fact]
	public void MenuStartAppliesSavedSettingsOnly()
	{
		// Starting values before any saved setting is changed.
		Assert.Equal("0 0 MusicOff SoundOff", Menu);
		PlayerPrefs.SetInt("music", 2);
		PlayerPrefs.SetInt("Sound", 2);
		AudioListener.volume = 0.5f;
		Run("load Menu");
		// With both keys stored as 2, the menu sets music volume to 1 but leaves the listener at
		// the 0.5 set before the load, and both sprites print as empty.
		Assert.Equal("1 0.5  ", Menu);
	}

	[Fact]
	public void MusicAndSoundFlipSaveAndAreRestored()
	{
		Run("click Music", "click Sound", "load Menu");
		// The "11" at the end is the two saved ints, music then Sound, written side by side.
		Assert.Equal("1 1 MusicOn SoundOn 11", Menu + " " + PlayerPrefs.GetInt("music") + PlayerPrefs.GetInt("Sound"));
		Run("click Music", "click Sound");
		Assert.Equal("0 0 MusicOff SoundOff", Menu);
		Assert.Equal(0, PlayerPrefs.GetInt("music") + PlayerPrefs.GetInt("Sound"));
	}

	[Fact]
	public void PlayOpensLevelSelection()
	{
		Run("click Play");
		Assert.NotNull(Go("LevelSelection"));
		Assert.Null(Go("Backdrop"));
		// Count also sees inactive objects, so MainMenu must be gone, not just hidden.
		Assert.Equal(0, Count("MainMenu"));
	}

	[Fact]
	public void LevelSelectionLoadsOpenLevelsOnly()
	{
		// With no level unlocked, selecting level 2 leaves the Menu scene loaded.
		Run("click Play", "click SelectLevel 2", "wait 0.1");
		Assert.Equal("Menu", Scene);
		Run("click SelectLevel 1");
		Assert.NotNull(Go("Level01"));
	}

	[Fact]
	public void StoreLinksAndQuit()
	{
		Run("click RateUs", "click MoreGames", "click Quit");
		Assert.Equal(1, Said("OpenURL https://play.google.com/store/apps/details?id="));
		Assert.Equal(1, Said("OpenURL https://play.google.com/store/apps/dev?id="));
		Assert.True(Host.quit);
	}

	[Fact]
	public void GraphicsQuality()
	{
		foreach (var (button, level) in new[] { ("High", 4), ("Medium", 2), ("Low", 0) })
		{
			Run("click " + button);
			// High, Medium and Low map to quality levels 4, 2 and 0.
			Assert.Equal(level, QualitySettings.GetQualityLevel());
		}
	}

	[Fact]
	public void LevelStart()
	{
		// Zeroed first so the check below shows that starting a level puts the time scale back to
		// 1.
		Time.timeScale = 0;
		Level(2);
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(Go("Level02"));
		var mountains = RenderSettings.skybox.name == "SnowSkybox" ? "SnowMountains" : "DesertMountains";
		Assert.Equal(mountains, (Go("SnowMountains") ?? Go("DesertMountains")).name);
		Assert.Equal("RedPaint", Get<SkinnedMeshRenderer>("Body").materials[2].mainTexture.name);
		// Level start gives two lives, no saved respawn, and a silent HUD and listener.
		Assert.Equal("2 False 0 0", $"{Constants.Levellife} {Constants.respawntriggered} {Get<AudioSource>("HUD").volume} {AudioListener.volume}");
	}

	[Fact]
	public void CheckpointSavesRespawnAndTurnsGreen()
	{
		Level(1);
		Run("touch Car Checkpoint2");
		var checkpoint = Go("Checkpoint2").transform;
		// The checkpoint's world position and local Euler angles become the respawn point.
		Assert.Equal((true, checkpoint.position, checkpoint.localEulerAngles), (Constants.respawntriggered, Constants.respawnpos, Constants.respawnrot));
		Assert.Equal(Color.green, checkpoint.GetChild(0).GetChild(0).GetComponent<MeshRenderer>().materials[0].color);
	}

	[Fact]
	public void WaterFailsTheLevel()
	{
		Level(1);
		// Two water touches and a later wall touch within 0.9 s must still yield a single failure.
		Run("touch Car Water", "touch Car Water", "wait 0.5", "touch Car Wall", "wait 0.4");
		Assert.Null(RCC_Camera.instance.target);
		Assert.NotNull(Go("WaterSplash"));
		Assert.True(Get<AudioSource>("Car").isPlaying);
		Assert.Null(Go("HUD") ?? Go("LevelFailMenu"));
		Assert.Equal(1, Said("interstitial"));
		Run("wait 0.2");
		// After 1.1 s in total the one fail menu appears.
		Assert.Equal(1, Count("LevelFailMenu"));
	}

	[Fact]
	public void StallBringsOneFailMenu()
	{
		Level(1);
		Get<Rigidbody>("Car").velocity = new Vector3(0, 0, 1);
		// A moving car against a wall does not fail, nor does a stopped car on the ground.
		Run("touch Car Wall", "wait 1.1");
		Get<Rigidbody>("Car").velocity = default;
		Run("touch Car Ground", "wait 1.1");
		Assert.Equal(0, Count("LevelFailMenu"));
		Run("touch Car Wall", "touch Car Wall", "wait 1.1");
		Assert.Equal(1, Count("LevelFailMenu"));
		// After a restart, a water failure followed by a wall stall still leaves one menu.
		Run("click Restart", "touch Car Water", "wait 1.1", "touch Car Wall", "wait 1.1");
		Assert.Equal(1, Count("LevelFailMenu"));
	}

	[Fact]
	public void ParkingClearsOnce()
	{
		Level(1);
		Run("touch Car Parking", "touch Car Parking", "wait 0.4");
		Assert.Null(Go("HUD"));
		// At 0.4 s the HUD is gone but the car is not yet kinematic; it becomes so by 0.6 s.
		Assert.False(Kinematic);
		Run("wait 0.2");
		Assert.True(Kinematic);
		Run("wait 0.5");
		Assert.Equal(1, Count("LevelClearMenu"));
		Assert.Equal(1, Said("interstitial"));
	}

	[Fact]
	public void ClearMenuRewardsUnlocksAndGoesOn()
	{
		Level(1);
		Run("touch Car Parking", "wait 3.5");
		// A clear adds 300 to the score and raises unlocklevels from 0 to 1.
		Assert.Equal("300 1", PlayerPrefs.GetInt("score") + " " + PlayerPrefs.GetInt("unlocklevels"));
		Assert.Equal("Score  <Color=yellow>300</Color>", Get<Text>("Score").text);
		Run("click Next");
		PlayerPrefs.SetInt("unlocklevels", 5);
		Run("touch Car Parking", "wait 1.1", "click Restart");
		// Clearing level 2 leaves the higher stored value of 5 in place.
		Assert.Equal(5, PlayerPrefs.GetInt("unlocklevels"));
		Assert.NotNull(Go("Level02"));
		Run("touch Car Parking", "wait 1.1", "click MainMenu");
		Assert.Equal("Menu", Scene);
		Level(15);
		Assert.NotNull(Go("Level15"));
		Run("touch Car Parking", "wait 1.1", "click Next");
		// Next after level 15 returns to Menu and leaves the value that Level(15) stored, 14.
		Assert.Equal(14, PlayerPrefs.GetInt("unlocklevels"));
		Assert.Equal("Menu", Scene);
	}

	[Fact]
	public void FailMenuRespawnsWhileLivesLast()
	{
		Level(1);
		Run("touch Car Wall", "wait 1.1");
		// The first failure, before any checkpoint is touched, offers no Respawn and hides the
		// HUD.
		Assert.Null(Go("Respawn") ?? Go("HUD"));
		Assert.Equal(0, Time.timeScale);
		Run("click Restart", "touch Car Checkpoint1", "touch Car Water", "wait 1.1", "click Respawn");
		// Respawning puts the car at the last checkpoint touched, costs a life and requests one
		// rewarded video.
		Assert.Equal(At("Checkpoint1"), At("Car"));
		Assert.Equal((1, 1f, Go("Car")), (Constants.Levellife, Time.timeScale, RCC_Camera.instance.target));
		Assert.NotNull(Go("HUD"));
		Assert.Equal(1, Said("rewarded video"));
		// The car is kinematic right after respawning and becomes free after 0.1 s.
		Assert.True(Kinematic);
		Run("wait 0.1");
		Assert.False(Kinematic);
		// Destroying the spent menu leaves only the next failure's menu for the following clicks
		// and the final Respawn lookup.
		UnityEngine.Object.Destroy(Go("LevelFailMenu"));
		Run("touch Car Wall", "wait 1.1", "click Respawn");
		UnityEngine.Object.Destroy(Go("LevelFailMenu"));
		Run("touch Car Wall", "wait 1.1");
		// Once both lives are used, the fail menu has no Respawn.
		Assert.Null(Go("Respawn"));
		Run("click MainMenu");
		Assert.Equal(("Menu", 1f), (Scene, Time.timeScale));
	}

	[Fact]
	public void PauseFreezesAndItsButtonsWork()
	{
		Level(1);
		Run("click Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.Null(Go("HUD"));
		Run("click Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(Go("HUD"));
		Assert.Null(Go("PausePanel"));
		Run("click Pause", "click Restart", "wait 0.1");
		// Restarting from pause restores the time scale and leaves no pause panel behind.
		Assert.Equal((1f, 0), (Time.timeScale, Count("PausePanel")));
		Run("click Pause", "click MainhMenu", "wait 0.1");
		Assert.Equal(("Menu", 1f), (Scene, Time.timeScale));
	}

	[Fact]
	public void CameraSwitchWraps()
	{
		Level(1);
		// The first click moves from FollowCamera to TopCamera; three clicks return to
		// FollowCamera.
		Run("click NextCamera");
		Assert.Equal("TopCamera", Get<Text>("CameraLabel").text);
		Assert.Null(Go("FollowCamera"));
		Run("click NextCamera", "click NextCamera");
		Assert.Equal("FollowCamera", Get<Text>("CameraLabel").text);
		Assert.Null(Go("SideCamera"));
	}

	[Fact]
	public void LevelResetReloadsTheScene()
	{
		Level(1);
		var manager = GameManager.instance;
		Run("click OnPointerClick");
		// A reload builds a new GameManager, so its instance no longer matches the one taken
		// before.
		Assert.NotSame(manager, GameManager.instance);
	}

	[Fact]
	public void SceneAndUrlLoader()
	{
		Level(1);
		Run("click Pause", "click LoadURL https://example.com/help", "click SceneLoad Samples");
		Assert.Equal(1, Said("OpenURL https://example.com/help"));
		// Leaving a paused level through the scene loader resets the time scale to 1.
		Assert.Equal(("Samples", 1f), (Scene, Time.timeScale));
	}

	[Fact]
	public void MenuSceneLoaderMakesOneMenu() => Assert.Equal(1, Count("MainMenu"));

	[Fact]
	public void EndlessRoadSendsPatchesAhead()
	{
		var z = At("Road").z;
		Run("wait 1", "touch Road Trigger1", "touch Road Trigger2");
		// The road advances 10 units, give or take 0.5, in one second, and the two triggers place
		// the patches at z 135 and 202.
		Near(10, At("Road").z - z, 0.5);
		Assert.Equal((135f, 202f), (At("Patch1").z, At("Patch2").z));
	}

	[Fact]
	public void PropsMoveAndTurn()
	{
		Level(1);
		Run("wait 0.9");
		// Checked at 0.9 s, and again at 3.9 s below, with tolerances wide enough for eased
		// motion.
		Near(100, Go("FrontWheel").transform.localEulerAngles.x, 5);
		Near(1.5, At("Lift").y, 0.3);
		Near(-5, At("Barrel").x, 0.1);
		Near(90, Go("Windmill").transform.localEulerAngles.z, 5);
		Near(180, Go("Fan").transform.localEulerAngles.x, 5);
		Run("wait 3");
		Near(0, At("Lift").y, 0.1);
		Near(-2, At("Barrel").x, 0.1);
	}

	[Fact]
	public void CameraDemoWaitsForUp()
	{
		Run("load Samples", "wait 1");
		// Without an up key the camera stays at the origin while the welcome text is drawn.
		Assert.Equal(default, At("CameraMover"));
		Assert.EndsWith("Welcome to this customized input example", Host.drawn[1]);
		Run("key up", "wait 1", "key up", "wait 1");
		Near(4, At("CameraMover").z, 0.5);
		// Two up presses with a second after each move the camera about 4 along z and clear the
		// drawn text.
		Assert.Empty(Host.drawn);
		Run("wait 9");
		Get<CameraInputDemo>("CameraMover").ShowInformation("Parked");
		Run("wait 0.1");
		Assert.EndsWith("Parked", Host.drawn[1]);
	}

	[Fact]
	public void PathDemoScrubsBetweenTheEnds()
	{
		Run("load Samples");
		// Each tuple gives the key command, the expected z, the Animator Speed and the heading;
		// "right 5" stops at z 8 with Speed 0, and "left 5" stops at 0.
		foreach (var (key, z, speed, angle) in new[] { ("right 2", 4, 2, 0), ("left 1", 2, 2, 180), ("right 5", 8, 0, 0), ("left 5", 0, 0, 180) })
		{
			Run("key " + key);
			Near(z, At("Walker").z, 0.1);
			Assert.Equal((speed, angle), (Get<Animator>("Walker").GetFloat("Speed"), Go("Walker").transform.localEulerAngles.y));
		}
	}

	[Fact]
	public void EventTriggerFiresByRouteAndApplyForcePushes()
	{
		Run("load Samples");
		var trigger = Get<EventCollisionTrigger>("EventTrigger");
		var demo = Get<CameraInputDemo>("CameraMover");
		foreach (var other in new[] { "NavWalker", "Crate" })
		{
			// With both flags off neither the walker nor the crate fires the trigger; with both
			// on, each does.
			trigger.onTrigger = trigger.onCollision = false;
			Run("touch EventTrigger " + other);
			Assert.StartsWith("Welcome", demo.infoText);
			trigger.onTrigger = trigger.onCollision = true;
			Run("touch EventTrigger " + other);
			Assert.Equal("The event trigger fired", demo.infoText);
			demo.infoText = "Welcome";
		}
		Run("click ApplyForce 50");
		var at = At("NavWalker");
		Run("wait 1");
		// One second after the push, the walker's position is unchanged, its agent is off, its
		// collider is no longer a trigger and its upward velocity is above 10, while the crate
		// gets no velocity.
		Assert.Equal((at, false, false), (At("NavWalker"), Get<NavMeshAgent>("NavWalker").enabled, Get<Collider>("NavWalker").isTrigger));
		Assert.True(Get<Rigidbody>("NavWalker").velocity.y > 10);
		Assert.Equal(default, Get<Rigidbody>("Crate").velocity);
	}

	[Fact]
	public void MouseClickPlacesTheMarker()
	{
		Run("load Samples", "mouse 960 200");
		Near(1.5, At("Marker").y, 0.01);
		Near(3.75, At("Marker").z, 0.1);
		var at = At("Marker");
		Run("mouse 960 1000");
		// A click at screen y 1000 leaves the marker where the first click put it.
		Assert.Equal(at, At("Marker"));
	}
}
