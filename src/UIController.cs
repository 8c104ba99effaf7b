/*
 * Drives the level's menus, pausing and scene flow by toggling panels, Time.timeScale and the
 * minimap object. Start freezes time and hides the minimap until StartLevel runs. PauseGame and
 * ResumeGame undo each other, and also mute or unmute the main camera's AudioListener.
 * LevelComplete and LevelFailed freeze time and show an ad video. The load methods restore the
 * time scale before changing scenes.
 */
using UnityEngine;
using UnityStandardAssets.Utility;


public class UIController : MonoBehaviour {

	public GameManager gameManager;

	public float setTimeScale;
	public GameObject InGameUI;
	public GameObject PausePanel;
	public GameObject LevelCompleteP;
	public GameObject LevelFailedP;
	public GameObject briefPanel;
	public GameObject levelStartPanel;
	public GameObject loading;
	public GameObject PauseButton;
	public GameObject car_HUD;
	public GameObject TPC_HUD;
	public GameObject FPS_HUD;
	public GameObject[] carObjects;
	public GameObject cam;
	public GameObject minimapCam;
	public FollowTarget2 playerMinimapArrow;
	public GameObject helpText1;
	public GameObject[] activate_AfterStart;
	public GameObject minimap;

	public int nextlevel;
	public float direction;
	public float paragliderForceZ;
	public bool paraOpened;
	public bool canOpenPara;
	public bool dropped;
	public bool successfulDrop;

	public GameObject personCam, person, car;

	// Use this for initialization
	public GoogleAnalyticsV4 gv;
	void Start () {
		// Game time stays frozen behind the start panel until StartLevel sets it back to 1.
		Time.timeScale = 0;
		minimap = GameObject.Find ("MiniMapCamera");
		gv = GameObject.Find ("GAv4").GetComponent<GoogleAnalyticsV4> ();
		// Logs the current scene's name as a screen view.
		gv.LogScreen (Application.loadedLevelName);
		minimap.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	}


	public void HintOk () {
		GetComponent<AudioSource>().Play();
		briefPanel.SetActive (false);
	}


	public void StartLevel () {

		GetComponent<AudioSource>().Play();

		Time.timeScale = 1;
		levelStartPanel.SetActive (false);
		StartLevelsub ();
		HintOk ();

		minimap.SetActive (true);
		// When activate_AfterStart has entries, they replace the default in-game UI, which is
		// hidden; otherwise the default UI is shown.
		if (activate_AfterStart.Length != 0) {
			InGameUI.SetActive (false);
			foreach (GameObject obj in activate_AfterStart) {
				obj.SetActive (true);
			}
		} else {
			InGameUI.SetActive (true);
		}
	}

	public void StartLevelsub () {
		Time.timeScale = 0;
		InGameUI.SetActive (false);
		PausePanel.SetActive (true);
		Time.timeScale = 1;
		InGameUI.SetActive (true);
		PausePanel.SetActive (false);
	}
	
	public void PauseGame () {
		GetComponent<AudioSource>().Play();
		Time.timeScale = 0;

		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener> ().enabled = false;
		InGameUI.SetActive (false);
		PausePanel.SetActive (true);
		minimap.SetActive (false);
		AlternateAdCall.CallInterstitialAd ("Pause");
	}
	
	public void ResumeGame () {
		GetComponent<AudioSource>().Play();
		Time.timeScale = 1f;

		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener> ().enabled = true;
		InGameUI.SetActive (true);
		PausePanel.SetActive (false);
		minimap.SetActive (true);
	}
	
	public void Restart () {
		loading.SetActive (true);
		GetComponent<AudioSource>().Play();
		// The time scale is reset before loading because Time.timeScale is global and carries over
		// to the next scene.
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void BackToMM () {
		GetComponent<AudioSource>().Play();
		Time.timeScale = 1;
		Application.LoadLevel(0);
	}
	
	public void LoadNextLevel () {
		Time.timeScale = 1f;
		loading.SetActive (true);
		// Scene index 10 is the last level; finishing it returns to scene 0, the same scene
		// BackToMM loads.
		if(Application.loadedLevel == 10){
			Application.LoadLevel(0);
		}else{
			Application.LoadLevel(Application.loadedLevel + 1);
		}
	}

	public void LevelComplete () {
		// Unlocks only move forward and never past 10: clearing scene 3 with LevelsUnlocked at 3
		// stores 4, while replaying it with 6 stored changes nothing.
		if(PlayerPrefs.GetInt("LevelsUnlocked") <=Application.loadedLevel&& Application.loadedLevel < 10){
			PlayerPrefs.SetInt("LevelsUnlocked",Application.loadedLevel+1);
		}
		LevelCompleteP.SetActive (true);
		InGameUI.SetActive (false);
		Time.timeScale = 0;
		minimap.SetActive (false);
		// The UnityAds object is found by name and sent ShowUnityVideo as a message, after time is
		// already frozen.
		GameObject.Find ("UnityAds").SendMessage ("ShowUnityVideo");	
	}

	public void LevelFailed () {
		LevelFailedP.SetActive (true);
		InGameUI.SetActive (false);
		Time.timeScale = 0;
		minimap.SetActive (false);
		GameObject.Find ("UnityAds").SendMessage ("ShowUnityVideo");	
	}

	/// <summary>
	/// Pairs with LockpickHintOK, which unfreezes time and hides the same panel.
	/// </summary>
	public void ShowLockpickHint (GameObject panel) {
		Time.timeScale = 0;
		panel.SetActive (true);
	}

	public void LockpickHintOK (GameObject panel) {
		Time.timeScale = 1;
		panel.SetActive (false);
	}

	public void DisableGameobject (GameObject go) {
		go.SetActive (false);
	}
	
	public void EnableGameobject (GameObject go) {
		go.SetActive (true);
	}

	/// <summary>
	/// Switches the car to driving mode: every MonoBehaviour on the car object is enabled, CarDoor
	/// and CarMesh children are hidden, and all other children are shown; DisableCarScripts is the
	/// exact reverse.
	/// </summary>
	public void EnableCarScripts () {

			MonoBehaviour[] scripts = car.GetComponents<MonoBehaviour> ();
						foreach (MonoBehaviour script in scripts) {
								script.enabled = true;
						}
			foreach (Transform child in car.transform) {
				if(child.gameObject.name =="CarDoor"||child.gameObject.name == "CarMesh"){
					child.gameObject.SetActive (false);
				}else{
					
					child.gameObject.SetActive (true);
				}
			}
	}

	public void DisableCarScripts () {
		foreach (Transform child in car.transform) {
			if(child.gameObject.name =="CarDoor"||child.gameObject.name == "CarMesh"){
				child.gameObject.SetActive (true);
			}else{
					
				child.gameObject.SetActive (false);
			}
		}
		
		
		// Scripts are disabled after the children are toggled, the reverse of the enabling order.
		MonoBehaviour[] scripts = car.GetComponents<MonoBehaviour> ();
		foreach (MonoBehaviour script in scripts) {
			script.enabled = false;
		}

	}
}
