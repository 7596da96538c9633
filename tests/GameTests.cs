/*
 * Drives a fresh Scene through text commands such as "play", "hold", "coin", "land", "floor",
 * "pass" and "wait", then checks the resulting state of the game's singletons: score, panels,
 * player velocity, pooled scenery, sound flags and camera. The constructor clears PlayerPrefs
 * before building the Scene, and Run forwards commands in order. The properties read static
 * instance fields on every access, so they show whatever the current Scene set.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: they share the engine's static state.
public class GameTests
{
	Scene scene;
	GameManger Manager { get { return GameManger._instance_Gamemanger; } }
	Rigidbody2D Body { get { return scene.player.GetComponent<Rigidbody2D> (); } }
	SfxManager Sfx { get { return SfxManager._instance_SfxManager; } }
	Vector3 Camera { get { return scene.camera.transform.position; } }

	/// <summary>
	/// Preferences are cleared before the Scene is built so that it starts without a high score or
	/// sound settings from an earlier test.
	/// </summary>
	public GameTests ()
	{
		PlayerPrefs.DeleteAll ();
		scene = new Scene ();
	}

	/// <summary>
	/// Each command goes to scene.Command in the given order, so later commands see the effects of
	/// earlier ones.
	/// </summary>
	void Run (params string [] commands)
	{
		foreach (var command in commands)
			scene.Command (command);
	}

	/// <summary>
	/// Used as the key selector for OrderBy, Min and Max over pooled objects.
	/// </summary>
	static float X (GameObject g) { return g.transform.position.x; }

	[Fact]
	public void PlayStartsARunAndAPressBeforeItDoesNothing ()
	{
		// Before "play", a hold must leave vertical velocity at zero and the HUD hidden.
		Run ("hold 1");
		Assert.Equal (0, Body.velocity.y);
		Assert.False (Manager.hudScreenPanel.activeSelf);
		Run ("play", "hold 1");
		Assert.True (Manager.isGameStart);
		Assert.True (Manager._playerController.isJumping);
		Assert.True (Manager.hudScreenPanel.activeSelf);
	}

	[Fact]
	public void HoldTimeGivesOneCappedImpulse ()
	{
		// One second of hold gives 1.25 on both axes; a second hold in the air leaves y unchanged;
		// after landing, three seconds is capped at 2.
		Run ("play", "hold 1");
		Assert.Equal (1.25, Body.velocity.x, 2);
		Assert.Equal (1.25, Body.velocity.y, 2);
		Run ("hold 1");
		Assert.Equal (1.25, Body.velocity.y, 2);
		Run ("land", "hold 3");
		Assert.Equal (2, Body.velocity.x, 2);
		Assert.Equal (2, Body.velocity.y, 2);
	}

	[Fact]
	public void CoinsAreScoredOnLandingAndTwoOrMoreDoubled ()
	{
		// One coin scores 1. Three coins in one jump are doubled to 6, giving 7. Another three,
		// with a hold in the middle, add 6 more for 13.
		Run ("play", "hold 1", "coin", "land");
		Assert.Equal (1, Manager.score);
		Assert.False (Manager._playerController.isJumping);
		Run ("hold 1", "coin", "coin", "coin", "land");
		Assert.Equal (7, Manager.score);
		Assert.Equal ("7", Manager.scoreText.text);
		Run ("hold 1", "coin", "coin", "hold 0.2", "coin", "land");
		Assert.Equal (13, Manager.score);
	}

	[Fact]
	public void FloorEndsTheRunKeepsTheBestAndShowsEverySecondInterstitial ()
	{
		// Only the second game over shows an interstitial, after which the counter is back at 0.
		// The best score of 1 survives a later run that scores 0.
		Run ("play", "hold 1", "coin", "land", "floor", "floor", "wait 0.2");
		Assert.False (Manager.isGameStart);
		Assert.False (Manager.hudScreenPanel.activeSelf);
		Assert.True (Manager.gameoverScreenPanel.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("high_scoreKey"));
		Assert.Equal (0, Manager.googleMobileAdsScript.interstitialsShown);
		Run ("play", "floor", "wait 0.2");
		Assert.Equal (1, PlayerPrefs.GetInt ("high_scoreKey"));
		Assert.Equal (1, Manager.googleMobileAdsScript.interstitialsShown);
		Assert.Equal (0, Manager.timesInterAdToshow);
	}

	[Fact]
	public void LoadScoresFindsThePostedBest ()
	{
		// Three doubled coins make 6. Console output is redirected only around "scores" so the
		// listing can be searched.
		Run ("play", "hold 1", "coin", "coin", "coin", "land", "floor");
		var output = new StringWriter ();
		var console = Console.Out;
		Console.SetOut (output);
		Run ("scores");
		Console.SetOut (console);
		Assert.Contains ("player 6 ", output.ToString ());
	}

	[Fact]
	public void PlayAfterARunPutsPlayerCameraPillarsAndFloorBack ()
	{
		// A new "play" must restore the start position (-5, -1, 0), camera x 0 and all pillars,
		// and "floor" must still end the run.
		Run ("play", "hold 1", "land", "floor", "pass", "pass", "wait 0.3", "play");
		Assert.Equal (new Vector3 (-5, -1, 0), scene.player.transform.position);
		Assert.Equal (0, Camera.x);
		var pillars = Pillar_mangement._instance_PillarMangement.pillarList;
		Assert.All (pillars, p => Assert.True (p.activeSelf));
		Assert.InRange (pillars.Min (X), -3, -1);
		Run ("floor");
		Assert.True (Manager.gameoverScreenPanel.activeSelf);
	}

	[Fact]
	public void PassedSceneryIsPlacedAgainBeyondTheLast ()
	{
		var pillars = Pillar_mangement._instance_PillarMangement.pillarList;
		var first = pillars.OrderBy (X).First ();
		float last = pillars.Max (X);
		// Each pool is paired with its spacing. After a pass, the leftmost object should sit at
		// the old rightmost x plus that spacing, for example old max + 20 for the sky.
		var pools = new [] {
			(Bg_platform_management._instance_Bg_platform_management.platformList, 8f),
			(Sky_mangement._instance_sky_management.skyList, 20f),
			(CloudManagement._instance_CloudMangement.cloudList, 3f),
			(RainyCloud._instance_rainyCloud_management.skyList, 6f),
			(Building_Management._instance_building_management.buildingList, 5f) };
		var before = pools.Select (p => (first: p.Item1.OrderBy (X).First (), last: p.Item1.Max (X))).ToArray ();
		Run ("pass", "wait 0.2");
		Assert.False (first.activeSelf);
		for (int i = 0; i < pools.Length; i++)
			Assert.Equal (before [i].last + pools [i].Item2, X (before [i].first), 3);
		// The passed pillar stays hidden briefly and reappears 2 to 4 units beyond the previous
		// rightmost pillar.
		Run ("wait 0.06");
		Assert.True (first.activeSelf);
		Assert.InRange (X (first), last + 2, last + 4);
	}

	[Fact]
	public void SoundAndMusicButtonsFlipAndAreRemembered ()
	{
		Run ("sound", "music", "play", "hold 1");
		Assert.Equal (0, Sfx.isSound);
		Assert.Equal ("soundOff", Sfx.soundImage.sprite.name);
		Assert.False (Sfx.rainingMusicSource.enabled);
		Assert.Null (Sfx.sfxaudio.lastPlayed);
		Assert.Equal (0, Sfx.isMusic);
		Assert.Equal ("musicOff", Sfx.musicImage.sprite.name);
		Assert.False (Sfx.bgMusicSource.enabled);
		Run ("sound", "land");
		Assert.Equal ("landing", Sfx.sfxaudio.lastPlayed.name);
		Assert.True (Sfx.rainingMusicSource.enabled);

		// Program.Main runs twice in a temporary working directory, first with "music" as input.
		// The music-off setting is expected to hold in the second run even though PlayerPrefs is
		// cleared between the runs.
		Directory.SetCurrentDirectory (Directory.CreateTempSubdirectory ().FullName);
		PlayerPrefs.DeleteAll ();
		Console.SetIn (new StringReader ("music\n"));
		Program.Main ();
		PlayerPrefs.DeleteAll ();
		Console.SetIn (new StringReader (""));
		Program.Main ();
		Assert.Equal (1, SfxManager._instance_SfxManager.isSound);
		Assert.Equal (0, SfxManager._instance_SfxManager.isMusic);
	}

	[Fact]
	public void CameraFollowsXOnlyAndTheSkyDriftsLeftWhileJumping ()
	{
		Run ("play", "hold 1", "land");
		float sky = X (scene.sky);
		Run ("wait 1");
		Assert.Equal (sky, X (scene.sky));
		// The camera leads the player by 0.3 * 10 * 16 / 9, about 5.33, and keeps y at 0.
		Assert.Equal (scene.player.transform.position.x + 0.3f * 10 * 16 / 9, Camera.x, 1);
		Assert.Equal (0, Camera.y);
		Run ("hold 1");
		sky = X (scene.sky);
		Run ("wait 1");
		// The sky only drifts while the player is jumping, 2.5 units in one second here.
		Assert.Equal (sky - 2.5f, X (scene.sky), 3);
	}
}
