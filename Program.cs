// Example program: lays out one level in code as its scene would, then plays it once as a player would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class Program {

	/// <summary>
	/// Sets the tag before the active flag. A null tag leaves the object untagged, so
	/// FindGameObjectWithTag skips it, and GameObject.Find skips inactive objects.
	/// </summary>
	static GameObject Make (string name, bool active = true, string tag = null) {
		GameObject go = new GameObject (name) { tag = tag };
		go.SetActive (active);
		return go;
	}

	// The time scale, then what is shown.
	public static string Screen (UIController ui, params GameObject[] more) => Time.timeScale + string.Concat (new[] { ui.levelStartPanel,
		ui.briefPanel, ui.InGameUI, ui.PausePanel, ui.LevelCompleteP, ui.LevelFailedP, ui.loading, ui.minimap }.Concat (more)
		.Where (o => o.activeSelf).Select (o => " " + o.name));

	/// <summary>
	/// Returns the UIController as the handle to the rest: the GameManager and arrow hang off it,
	/// and Main and the tests reach other objects by name or tag.
	/// </summary>
	public static UIController Level () {
		// Called first because loading empties the scene list and pending coroutines, so only
		// objects made after it can be found.
		Application.LoadLevel (1);
		Make ("MiniMapCamera");
		Make ("GAv4").AddComponent<GoogleAnalyticsV4> ();
		Make ("UnityAds").AddComponent<UnityAds> ();
		Make ("Main Camera", true, "MainCamera").AddComponent<AudioListener> ();
		GameObject canvas = Make ("UI");
		canvas.AddComponent<AudioSource> ();
		UIController ui = canvas.AddComponent<UIController> ();
		// Game panels start hidden and the two start panels shown, matching the first screen the
		// tests expect: levelStartPanel and briefPanel at time scale 0.
		ui.InGameUI = Make ("InGameUI", false);
		ui.PausePanel = Make ("PausePanel", false);
		ui.LevelCompleteP = Make ("LevelCompleteP", false);
		ui.LevelFailedP = Make ("LevelFailedP", false);
		ui.briefPanel = Make ("briefPanel");
		ui.levelStartPanel = Make ("levelStartPanel");
		ui.loading = Make ("loading", false);
		ui.activate_AfterStart = new GameObject[0];
		ui.car = Make ("Car");
		// Starts disabled; EnableCarScripts enables it, hides CarMesh and shows CarCamera, as
		// IntoAndOutOfTheCar checks.
		ui.car.AddComponent<FollowTarget2> ().enabled = false;
		foreach (string part in new[] { "CarDoor", "CarMesh", "CarCamera" }) {
			Make (part, part != "CarCamera").transform.SetParent (ui.car.transform);
		}

		GameManager gm = ui.gameManager = Make ("GameManager").AddComponent<GameManager> ();
		gm.uiController = ui;
		gm.arrow = Make ("Arrow").AddComponent<ArrowScript> ();

		GameObject player = Make ("Player", true, "Player");
		player.AddComponent<FPSPlayer> ();
		player.AddComponent<Rigidbody> ();
		player.AddComponent<Collider> ();
		PlayerScript ps = player.AddComponent<PlayerScript> ();
		ps.gameManager = gm;
		ps.healthBar = canvas.AddComponent<Image> ();
		ps.hungerBar = canvas.AddComponent<Image> ();
		ps.thirstBar = canvas.AddComponent<Image> ();

		GameObject target = Make ("Target", true, "Target");
		target.AddComponent<Collider> ();
		target.transform.position = new Vector3 (0, 0, 20);

		// Kept inactive as the object a felled tree copies; FellingTrees expects a
		// BrokenTree(Clone) at the first tree's position (10, 0, 0).
		GameObject brokenTree = Make ("BrokenTree", false);
		GameObject popup = Make ("WoodPopup", false);
		Text woodText = popup.AddComponent<Text> ();
		// Holds four trees at (10, 0, 0), (10, 0, 10), (10, 0, 20) and (10, 0, 30), then the
		// Target at (0, 0, 20), so the arrow visits the trees before the Target.
		gm.arrow.targets = new Transform[5];
		for (int i = 0; i < 4; i++) {
			GameObject tree = Make ("Tree" + (i + 1));
			tree.transform.position = new Vector3 (10, 0, 10 * i);
			tree.AddComponent<AudioSource> ();
			TreeScript ts = tree.AddComponent<TreeScript> ();
			ts.gameManager = gm;
			ts.brokenTreeObject = brokenTree;
			ts.treeCutSound = new AudioClip ();
			ts.woodPoppup = popup;
			ts.woodText = woodText;
			gm.arrow.targets[i] = tree.transform;
		}
		gm.arrow.targets[4] = target.transform;

		GameObject enemy = Make ("Enemy");
		enemy.AddComponent<AI> ();
		Make ("EnemyTrigger").AddComponent<enemyTrigger> ().enemies = new[] { enemy };
		Make ("Zone").AddComponent<activ_objects> ().Activa = new[] { Make ("ZoneHint", false) };
		return ui;
	}

	public static void Main () {
		UIController ui = Level ();
		GameObject player = GameObject.FindGameObjectWithTag ("Player"), zone = GameObject.Find ("Zone");
		PlayerScript ps = player.GetComponent<PlayerScript> ();
		TreeScript[] trees = ui.gameManager.arrow.targets.Take (4).Select (t => t.GetComponent<TreeScript> ()).ToArray ();
		AI enemy = GameObject.Find ("Enemy").GetComponent<AI> ();
		GameObject[] more = { trees[0].woodPoppup, zone.GetComponent<activ_objects> ().Activa[0], GameObject.Find ("CarDoor") };
		// Runs one action, then prints the state it leaves, so each line shows the effect of that
		// step alone.
		void Step (string step, Action play) {
			play ();
			Console.WriteLine ($"{step}: time {Screen (ui, more)};"
				+ $" bars {ps.healthBar.fillAmount} {ps.hungerBar.fillAmount} {ps.thirstBar.fillAmount}; wood {trees[0].woodText.text};"
				+ $" hunting {enemy.huntPlayer}; level {Application.loadedLevel}, unlocked {PlayerPrefs.GetInt ("LevelsUnlocked")}");
		}

		// Play(0) still runs one frame, so every Start runs before the level begins.
		Step ("Start screen", () => Engine.Play (0));
		Step ("StartLevel", ui.StartLevel);
		// EnemiesHunt expects hunting to begin between 2.5 s and 3 s after StartLevel.
		Step ("3 s later", () => Engine.Play (3));
		// Uses the player's collider, since OneShotZone shows that another collider leaves the
		// zone untouched.
		Step ("Into the zone", () => zone.SendMessage ("OnTriggerEnter", player.GetComponent<Collider> ()));
		Step ("PauseGame", ui.PauseGame);
		Step ("ResumeGame", ui.ResumeGame);
		Step ("Into the car", ui.EnableCarScripts);
		Step ("Out of the car", ui.DisableCarScripts);
		// Each tree takes four hits. The completion screen shows only after a delay, hence the two
		// seconds played next.
		foreach (TreeScript tree in trees) {
			Step ("Felled " + tree.gameObject.name, () => {
				for (int hit = 0; hit < 4; hit++) tree.DamageTree ();
			});
		}
		Step ("2 s later", () => Engine.Play (2));
		Step ("LoadNextLevel", ui.LoadNextLevel);
	}
}
