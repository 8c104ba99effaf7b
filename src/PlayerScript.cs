/*
 * Mirrors the FPSPlayer's health, hunger and thirst onto UI bar fill amounts each frame, and
 * reports death or stopping on a Target trigger to the GameManager.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayerScript : MonoBehaviour {

	public GameManager gameManager;

	public GameObject waterSplash;
	private bool phatGai=false;

	public Image healthBar;
	public Image hungerBar;
	public Image thirstBar;

	private FPSPlayer fpsPlayer;

	public bool updateHunger = true;
	public bool updateThirst = true;

	private void Start(){
		fpsPlayer = GetComponent<FPSPlayer>();

		// Hunger and thirst bars stay frozen until something sets these flags true again.
		updateHunger = false;
		updateThirst = false;
	}

	private void Update(){
	}

	private void LateUpdate(){
		healthBar.fillAmount= fpsPlayer.hitPoints / fpsPlayer.maximumHitPoints;

		if(updateHunger){
			// The fill drops as points rise: 10 hunger points gives (50-10)/50 = 0.8.
			hungerBar.fillAmount= (50f-fpsPlayer.hungerPoints) / 50f ;
		}

		if(updateThirst){
			thirstBar.fillAmount= (50f-fpsPlayer.thirstPoints) / 50f ;
		}
	}


	private void OnTriggerEnter(Collider col){
	}


	public void OnDeath(){
		gameManager.StartCoroutine("LevelFailed",2f);
	}

	// Check if car on target
	private void OnTriggerStay(Collider col){

		// Check if collider is the target
		if (col.gameObject.CompareTag("Target")){
			// Check if car stopped
			if(GetComponent<Rigidbody>().velocity.magnitude <2 && !gameManager.ended){
				// A speed under 2 counts as stopped; each matching frame also advances the
				// GameManager's arrow target.
				gameManager.StartCoroutine("LevelComplete",2f);
				gameManager.arrow.IncrementTarget();
			}

		}	
	}
}
