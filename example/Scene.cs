/*
 * Builds the game's objects and components in the layout its scripts expect, then sends Awake to
 * every active object before any Start. Each text command becomes one of three things: a direct
 * call to a button handler, a run of fixed frames with a given mouse state, or a trigger or
 * collision message sent by hand, since nothing here detects contacts. Frame sets Time and Input
 * before Update and resumes due coroutines after it. Status reads the managers through their
 * static instances, so it needs Awake to have set them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of Unity: builds the game's scene as the editor would hold it, sends Awake and
/// then Start, and turns each command into frames, clicks and physics contacts. A new scene
/// destroys the last one, so its managers take over.
/// </summary>
public class Scene
{
	/// <summary>
	/// Seconds per simulated frame; command durations are divided by it, so "wait 1" runs 50
	/// frames.
	/// </summary>
	public const float frame = 0.02f;
	/// <summary>
	/// The previously built scene. Its objects are destroyed first, so they compare equal to null
	/// and the new managers' Awake checks let them become the static instances.
	/// </summary>
	static Scene last;
	/// <summary>
	/// Objects made by Make, in creation order. Only these get Send's messages, so prefabs, their
	/// children and clones from Instantiate never receive Awake, Start or Update.
	/// </summary>
	List<GameObject> objects = new List<GameObject> ();
	public GameObject player, camera, sky;

	public Scene ()
	{
		if (last != null)
			foreach (var g in last.objects)
				UnityEngine.Object.Destroy (g);
		last = this;

		player = Make ("Player", -5, -1);
		player.AddComponent<Rigidbody2D> ();
		var controller = player.AddComponent<PlayerController> ();
		controller.playerAnimator = player.AddComponent<Animator> ();

		camera = Make ("Main Camera", 0, 0);
		camera.transform.position = new Vector3 (0, 0, -10);
		camera.AddComponent<Camera> ();
		camera.AddComponent<SmoothCamera2D> ().target = player.transform;
		camera.AddComponent<LeaderBoard_GooglePlay> ();
		// Both pooling triggers are camera children placed twelve units left of it, so they keep
		// that offset as the camera moves; Pass finds them by these names.
		Make ("Cube_collider_pooling", -12, 0, camera.transform).AddComponent<Pool_Collider> ();
		Make ("Cube_building_pooling", -12, 0, camera.transform).AddComponent<Pool_Collider> ();

		var manager = Make ("GameManger", 0, 0).AddComponent<GameManger> ();
		manager._playerController = controller;
		manager.scoreText = manager.gameObject.AddComponent<Text> ();
		manager.hudScreenPanel = Make ("HUD", 0, 0);
		manager.gameoverScreenPanel = Make ("GameOver", 0, 0);
		// Both panels start hidden until PlayButton shows the HUD.
		manager.hudScreenPanel.SetActive (false);
		manager.gameoverScreenPanel.SetActive (false);
		manager.googleMobileAdsScript = manager.gameObject.AddComponent<GoogleMobileAdsScript> ();
		manager.mainCamera = camera.GetComponent<Camera> ();

		var sfx = Make ("SfxManager", 0, 0).AddComponent<SfxManager> ();
		sfx.soundImage = sfx.gameObject.AddComponent<Image> ();
		sfx.musicImage = sfx.gameObject.AddComponent<Image> ();
		sfx.sfxaudio = sfx.gameObject.AddComponent<AudioSource> ();
		sfx.bgMusicSource = sfx.gameObject.AddComponent<AudioSource> ();
		sfx.rainingMusicSource = sfx.gameObject.AddComponent<AudioSource> ();
		sfx.soundOn = new Sprite { name = "soundOn" };
		sfx.soundOff = new Sprite { name = "soundOff" };
		sfx.musicOn = new Sprite { name = "musicOn" };
		sfx.musicOff = new Sprite { name = "musicOff" };
		sfx.bgMusic = new AudioClip { name = "bgMusic" };
		sfx.sitting = new AudioClip { name = "sitting" };
		sfx.jumping = new AudioClip { name = "jumping" };
		sfx.landing = new AudioClip { name = "landing" };
		sfx.gameover = new AudioClip { name = "gameover" };
		sfx.raining = new AudioClip { name = "raining" };
		// MusicManager gets the same background source as SfxManager, not a second one.
		Make ("MusicManager", 0, 0).AddComponent<MusicManager> ().bgaudioSource = sfx.bgMusicSource;

		var pillars = Make ("Pillar_mangement", 0, 0).AddComponent<Pillar_mangement> ();
		// The coin and land commands look up the pillar prefab's three children by name, so
		// renaming any of them breaks those commands; they sit at local heights 2, 1 and 0.
		pillars.pillarPrefab = Prefab ("Cube_pillar_new", "Untagged", 1, 0);
		Child<BoxCollider2D> (pillars.pillarPrefab, "Cube_score", 2);
		Child<PolygonCollider2D> (pillars.pillarPrefab, "Cube_playstanding", 1);
		Child<BoxCollider2D> (pillars.pillarPrefab, "Cube_pillar_sprite", 0);
		pillars.startPosition = Make ("pillar start", -5, 0).transform;
		pillars.minX = 2;
		pillars.maxX = 4;
		pillars.minY = -3;
		pillars.maxY = -1;

		sky = Make ("Sky", 0, 0);
		sky.AddComponent<Bg_SkyParallax> ();
		var skies = Make ("Sky_mangement", 0, 0).AddComponent<Sky_mangement> ();
		skies.skyPrefab = Prefab ("Sky", "bg_sky", 20, 2);
		skies.startPosition = Make ("sky start", -10, 0).transform;
		skies.myparent_sky = sky.transform;
		var rainy = Make ("RainyCloud", 0, 0).AddComponent<RainyCloud> ();
		rainy.skyPrefab = Prefab ("rainy_cloud", "Untagged", 6, 4);
		rainy.startPosition = Make ("rainy start", -8, 0).transform;
		rainy.myparent_sky = sky.transform;

		var floor = Make ("Bg_platform_management", 0, 0).AddComponent<Bg_platform_management> ();
		floor.platformPrefab = Prefab ("Floor", "basePlatform", 8, 0);
		floor.startPosition = Make ("floor start", -10, -4).transform;
		var clouds = Make ("CloudManagement", 0, 0).AddComponent<CloudManagement> ();
		clouds.cloudPrefab = Prefab ("Cloud", "Untagged", 3, 0);
		clouds.startPosition = Make ("cloud start", -8, 3).transform;
		var buildings = Make ("Building_Management", 0, 0).AddComponent<Building_Management> ();
		buildings.buildingPrefab = Prefab ("Building", "building", 5, 0);
		buildings.startPosition = Make ("building start", -10, -3).transform;

		// Awake reaches every active object before any Start, so all static instances are set
		// before a Start can read another manager.
		Send ("Awake");
		Send ("Start");
	}

	/// <summary>
	/// Position is set before the parent, and the parent setter keeps the world position, so x and
	/// y stay world coordinates even under a parent.
	/// </summary>
	GameObject Make (string name, float x, float y, Transform parent = null)
	{
		var g = new GameObject (name);
		g.transform.position = new Vector3 (x, y, 0);
		g.transform.parent = parent;
		objects.Add (g);
		return g;
	}

	// A prefab is kept out of the scene: only its clones are placed.
	static GameObject Prefab (string name, string tag, float width, float y)
	{
		var prefab = new GameObject (name) { tag = tag };
		prefab.transform.position = new Vector3 (0, y, 0);
		prefab.AddComponent<BoxCollider2D> ();
		// The managers space clones by this width, and the floor command tests against half of it;
		// the height of 1 is not read here.
		prefab.AddComponent<Renderer> ().bounds.size = new Vector3 (width, 1, 0);
		return prefab;
	}

	/// <summary>
	/// Instantiate clones children too, so every pillar clone gets these named colliders at the
	/// same local height.
	/// </summary>
	static void Child<T> (GameObject prefab, string name, float y) where T : Collider2D, new ()
	{
		var child = new GameObject (name);
		child.AddComponent<T> ();
		child.transform.parent = prefab.transform;
		child.transform.localPosition = new Vector3 (0, y, 0);
	}

	void Send (string message)
	{
		// Inactive objects are skipped, so a hidden panel gets no message; the copy keeps the loop
		// valid if objects changes while a message runs.
		foreach (var g in objects.ToList ())
			if (g.activeSelf)
				g.SendMessage (message);
	}

	// One frame: the mouse state, Update to every active object, then the coroutines that are due.
	public void Frame (bool down, bool held, bool up)
	{
		// Time and Input are set before Update so scripts read this frame's values.
		Time.deltaTime = frame;
		Input.mouseDown = down;
		Input.mouseHeld = held;
		Input.mouseUp = up;
		Send ("Update");
		// Coroutines run after Update, so one started in Update that yields null resumes at the
		// end of this same frame.
		MonoBehaviour.ResumeCoroutines (frame);
	}

	public void Command (string line)
	{
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Program trims and skips blank lines, so words[0] exists. The second word is seconds
		// rounded to frames: "hold 0.3" gives 15, and a missing number gives 0.
		int frames = words.Length > 1 ? (int) Math.Round (float.Parse (words [1], CultureInfo.InvariantCulture) / frame) : 0;
		switch (words [0]) {
		case "play":
			GameManger._instance_Gamemanger.PlayButton ();
			break;
		case "hold":
			// The first frame carries the press, every frame holds, and one more frame releases:
			// "hold 0.1" is 5 held frames then 1 release, and "hold" alone is only the release.
			for (int i = 0; i < frames; i++)
				Frame (i == 0, true, false);
			Frame (false, false, true);
			break;
		case "wait":
			for (int i = 0; i < frames; i++)
				Frame (false, false, false);
			break;
		case "coin":
			// A coin collider that the game has disabled gives no contact.
			var coin = Ahead ().Select (p => p.transform.FindChild ("Cube_score").gameObject).FirstOrDefault (c => c.GetComponent<Collider2D> ().enabled);
			// The player is moved onto the nearest enabled coin before the trigger is sent; if
			// none is found, nothing happens.
			if (coin != null) {
				player.transform.position = coin.transform.position;
				player.SendMessage ("OnTriggerEnter2D", coin.GetComponent<Collider2D> ());
			}
			break;
		case "land":
			// Lands on the nearest active pillar ahead: the standing trigger is sent only if its
			// collider is enabled, but the collision with the pillar's top is always sent.
			var pillar = Ahead ().FirstOrDefault ();
			if (pillar != null) {
				var standing = pillar.transform.FindChild ("Cube_playstanding").gameObject;
				player.transform.position = standing.transform.position;
				if (standing.GetComponent<Collider2D> ().enabled)
					player.SendMessage ("OnTriggerEnter2D", standing.GetComponent<Collider2D> ());
				player.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = pillar.transform.FindChild ("Cube_pillar_sprite").gameObject });
			}
			break;
		case "floor":
			// Only a tile under the player can be hit; the fall stops there.
			float x = player.transform.position.x;
			// Anything within half the tile's width of its centre counts: a tile at x 2 with width
			// 8 catches x from -2 to 6.
			var tile = Bg_platform_management._instance_Bg_platform_management.platformList.FirstOrDefault (t => t.activeSelf && Math.Abs (t.transform.position.x - x) <= t.renderer.bounds.size.x / 2);
			if (tile != null) {
				player.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
				player.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = tile });
			}
			break;
		case "pass":
			// Mimics the camera reaching each pool: the leftmost active member of each list meets
			// the camera's trigger, and buildings use their own trigger.
			var trigger = camera.transform.FindChild ("Cube_collider_pooling").gameObject;
			Pass (trigger, Pillar_mangement._instance_PillarMangement.pillarList);
			Pass (trigger, Bg_platform_management._instance_Bg_platform_management.platformList);
			Pass (trigger, Sky_mangement._instance_sky_management.skyList);
			Pass (trigger, CloudManagement._instance_CloudMangement.cloudList);
			Pass (trigger, RainyCloud._instance_rainyCloud_management.skyList);
			Pass (camera.transform.FindChild ("Cube_building_pooling").gameObject, Building_Management._instance_building_management.buildingList);
			break;
		case "sound":
			SfxManager._instance_SfxManager.SoundButtonOnOff ();
			break;
		case "music":
			SfxManager._instance_SfxManager.MusicButtonOnOff ();
			break;
		case "scores":
			camera.GetComponent<LeaderBoard_GooglePlay> ().LoadScores ();
			break;
		case "leaderboard":
			camera.GetComponent<LeaderBoard_GooglePlay> ().Show_AndroidLeaderboard ();
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
	}

	// The active pillars at or right of the player, nearest first.
	IEnumerable<GameObject> Ahead ()
	{
		float x = player.transform.position.x;
		return Pillar_mangement._instance_PillarMangement.pillarList.Where (p => p.activeSelf && p.transform.position.x >= x).OrderBy (p => p.transform.position.x);
	}

	// The trigger meets the leftmost active one of the list.
	static void Pass (GameObject trigger, List<GameObject> list)
	{
		// Needs an active member, because First throws on a list with none.
		var g = list.Where (o => o.activeSelf).OrderBy (o => o.transform.position.x).First ();
		float before = g.transform.position.x;
		trigger.SendMessage ("OnTriggerEnter2D", g.GetComponent<Collider2D> ());
		// Prints the name and the x before and after the trigger, with at most two decimals.
		Console.WriteLine (FormattableString.Invariant ($"{g.name} x {before:0.##} -> {g.transform.position.x:0.##}"));
	}

	public string Status ()
	{
		var manager = GameManger._instance_Gamemanger;
		var sfx = SfxManager._instance_SfxManager;
		var v = player.GetComponent<Rigidbody2D> ().velocity;
		var p = player.transform.position;
		// best reads the PlayerPrefs key high_scoreKey, which is 0 until set; sfx shows the last
		// clip played or "none", and pillars counts the active pillars.
		return FormattableString.Invariant ($"score={manager.score} best={PlayerPrefs.GetInt ("high_scoreKey")} playing={manager.isGameStart} jumping={manager._playerController.isJumping} velocity=({v.x:0.##},{v.y:0.##}) player=({p.x:0.##},{p.y:0.##}) camera={camera.transform.position.x:0.##} hud={manager.hudScreenPanel.activeSelf} gameover={manager.gameoverScreenPanel.activeSelf} sound={sfx.isSound} music={sfx.isMusic} sfx={(sfx.sfxaudio.lastPlayed ? sfx.sfxaudio.lastPlayed.name : "none")} interstitials={manager.googleMobileAdsScript.interstitialsShown} pillars={Pillar_mangement._instance_PillarMangement.pillarList.Count (g => g.activeSelf)}");
	}
}
