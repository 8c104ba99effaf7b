/*
 * Rebuilds the level through Program.Level before every test, then drives it with UIController
 * calls, SendMessage and Engine.Play frames and checks panels, time scale, bars, the arrow and
 * saved unlocks. The constructor clears PlayerPrefs, and Level's LoadLevel empties the scene and
 * pending coroutines, so no test sees another test's objects. A single Engine.Play(0) frame runs
 * every Start first.
 */
using UnityEngine;
using Xunit;

// One class, so tests on the stand-in's static state run one at a time.
public class LevelTests {
	UIController ui;
	GameObject player;

	public LevelTests () {
		PlayerPrefs.DeleteAll ();
		ui = Program.Level ();
		player = GameObject.FindGameObjectWithTag ("Player");
		Engine.Play (0);
	}

	ArrowScript arrow => ui.gameManager.arrow;
	bool Shown (string name) => GameObject.Find (name) != null;
	/// <summary>
	/// Sends OnTriggerStay to the player's scripts with the Target's collider, as if the player
	/// stood on it.
	/// </summary>
	void Park () => player.SendMessage ("OnTriggerStay", GameObject.Find ("Target").GetComponent<Collider> ());

	string Screen () => Program.Screen (ui);

	[Fact]
	public void HudBars () {
		PlayerScript ps = player.GetComponent<PlayerScript> ();
		FPSPlayer fps = player.GetComponent<FPSPlayer> ();
		fps.hitPoints = fps.hungerPoints = fps.thirstPoints = 20;
		Engine.Play (0);
		// Health 20 of maximum 100 gives 0.2; the hunger and thirst bars stay at 1 until their
		// update flags are set.
		Assert.Equal ((0.2f, 1f, 1f), (ps.healthBar.fillAmount, ps.hungerBar.fillAmount, ps.thirstBar.fillAmount));
		ps.updateHunger = ps.updateThirst = true;
		Engine.Play (0);
		Assert.Equal ((0.6f, 0.6f), (ps.hungerBar.fillAmount, ps.thirstBar.fillAmount));
	}

	[Fact]
	public void DeathFailsTheLevel () {
		ui.StartLevel ();
		player.GetComponent<PlayerScript> ().OnDeath ();
		// At 1.5 s the failed screen is not shown yet; by 2 s it is, with time stopped.
		Engine.Play (1.5f);
		Assert.False (ui.LevelFailedP.activeSelf);
		Engine.Play (0.5f);
		Assert.Equal ("0 LevelFailedP", Screen ());
	}

	[Fact]
	public void ParkingCompletesTheLevel () {
		ui.StartLevel ();
		// The player's own collider must not count as reaching the Target.
		player.SendMessage ("OnTriggerStay", player.GetComponent<Collider> ());
		Rigidbody body = player.GetComponent<Rigidbody> ();
		body.velocity = new Vector3 (2, 0, 0);
		Park ();
		Assert.False (ui.gameManager.ended);
		body.velocity = new Vector3 ();
		Park ();
		Park ();
		// Two stops on the Target advance the arrow only once.
		Assert.Equal (1, arrow.currentTarget);
		Engine.Play (2);
		Assert.Equal (("0 LevelCompleteP", 2), (Screen (), PlayerPrefs.GetInt ("LevelsUnlocked")));
		PlayerPrefs.SetInt ("LevelsUnlocked", 5);
		ui.LevelComplete ();
		Application.loadedLevel = 10;
		ui.LevelComplete ();
		// A stored 5 is kept after completing level 1 and again with loadedLevel at 10.
		Assert.Equal (5, PlayerPrefs.GetInt ("LevelsUnlocked"));
	}

	[Fact]
	public void FellingTrees () {
		TreeScript tree = arrow.targets[0].GetComponent<TreeScript> ();
		ui.StartLevel ();
		for (int hit = 0; hit < 3; hit++) tree.DamageTree ();
		Assert.True (Shown ("Tree1"));
		tree.DamageTree ();
		tree.DamageTree ();
		// Three hits leave Tree1 standing. Five remove it, show the popup with 1/4 and move the
		// arrow on.
		Assert.Equal ((false, true, "1/4", 1), (Shown ("Tree1"), Shown ("WoodPopup"), tree.woodText.text, arrow.currentTarget));
		Assert.Equal (new Vector3 (10, 0, 0), GameObject.Find ("BrokenTree(Clone)").transform.position);
		for (int hit = 4; hit < 16; hit++) {
			Assert.False (ui.gameManager.ended);
			// hit / 4 gives each later tree four hits: hits 4 to 7 go to Tree2, 8 to 11 to Tree3
			// and 12 to 15 to Tree4. The game must not end before the last hit.
			arrow.targets[hit / 4].GetComponent<TreeScript> ().DamageTree ();
		}
		Engine.Play (2);
		Assert.Equal (("4/4", "0 LevelCompleteP"), (tree.woodText.text, Screen ()));
	}

	[Fact]
	public void StartScreenHintAndStartLevel () {
		Assert.Equal ("0 levelStartPanel briefPanel", Screen ());
		ui.HintOk ();
		Assert.Equal ("0 levelStartPanel", Screen ());
		ui.StartLevel ();
		Assert.Equal ("1 InGameUI MiniMapCamera", Screen ());
		ui.activate_AfterStart = new[] { ui.loading };
		ui.StartLevel ();
		// With a non-empty activate_AfterStart, its objects are shown and InGameUI is not.
		Assert.Equal ("1 loading MiniMapCamera", Screen ());
	}

	[Fact]
	public void PauseAndResume () {
		AudioListener listener = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<AudioListener> ();
		ui.StartLevel ();
		ui.PauseGame ();
		Assert.Equal ((false, "0 PausePanel"), (listener.enabled, Screen ()));
		ui.ResumeGame ();
		Assert.Equal ((true, "1 InGameUI MiniMapCamera"), (listener.enabled, Screen ()));
	}

	[Fact]
	public void LevelLoads () {
		ui.Restart ();
		// Shown is false because loading emptied the scene list, yet Screen still reads the
		// panels' flags through the held references.
		Assert.Equal ((1, false, "1 levelStartPanel briefPanel loading"), (Application.loadedLevel, Shown ("UI"), Screen ()));
		ui.BackToMM ();
		Assert.Equal (0, Application.loadedLevel);
		ui.LoadNextLevel ();
		Assert.Equal (1, Application.loadedLevel);
		Application.loadedLevel = 10;
		ui.LoadNextLevel ();
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void LockpickHintAndShowHide () {
		ui.StartLevel ();
		ui.ShowLockpickHint (ui.loading);
		Assert.Equal ("0 InGameUI loading MiniMapCamera", Screen ());
		ui.LockpickHintOK (ui.loading);
		ui.EnableGameobject (ui.PausePanel);
		ui.DisableGameobject (ui.InGameUI);
		Assert.Equal ("1 PausePanel MiniMapCamera", Screen ());
	}

	[Fact]
	public void IntoAndOutOfTheCar () {
		// FollowTarget2 is the car's only MonoBehaviour, so this finds it.
		MonoBehaviour script = ui.car.GetComponent<MonoBehaviour> ();
		ui.EnableCarScripts ();
		Assert.Equal ((true, false, true), (script.enabled, Shown ("CarMesh"), Shown ("CarCamera")));
		ui.DisableCarScripts ();
		Assert.Equal ((false, true, false), (script.enabled, Shown ("CarMesh"), Shown ("CarCamera")));
	}

	[Fact]
	public void OneShotZone () {
		GameObject zone = GameObject.Find ("Zone");
		zone.SendMessage ("OnTriggerEnter", GameObject.Find ("Target").GetComponent<Collider> ());
		Assert.False (Shown ("ZoneHint"));
		zone.SendMessage ("OnTriggerEnter", player.GetComponent<Collider> ());
		Assert.Equal ((false, true), (Shown ("Zone"), Shown ("ZoneHint")));
	}

	[Fact]
	public void EnemiesHunt () {
		AI enemy = GameObject.Find ("Enemy").GetComponent<AI> ();
		Engine.Play (5);
		ui.StartLevel ();
		Engine.Play (2.5f);
		// The five seconds played before StartLevel do not count; hunting starts between 2.5 s and
		// 3 s after it.
		Assert.False (enemy.huntPlayer);
		Engine.Play (0.5f);
		Assert.True (enemy.huntPlayer);
	}

	[Fact]
	public void TargetArrow () {
		// The arrow sits at the origin, so Tree1 at (10, 0, 0) gives direction (1, 0, 0).
		Assert.Equal (new Vector3 (1, 0, 0), arrow.transform.forward);
		for (int i = 0; i < 6; i++) {
			arrow.IncrementTarget ();
			Engine.Play (0);
		}
		// Increments 1 to 4 aim at Tree2 to Tree4 and then the Target at (0, 0, 20), giving (0, 0,
		// 1). At 5 and 6, currentTarget has reached the array length, so Update stops aiming and
		// the last direction stays.
		Assert.Equal (new Vector3 (0, 0, 1), arrow.transform.forward);
	}
}
