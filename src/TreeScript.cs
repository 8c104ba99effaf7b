/*
 * Counts hits on a tree; on the fourth it swaps in a broken copy, adds wood to the GameManager and
 * ends the level once four trees are felled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TreeScript : MonoBehaviour {

	public GameManager gameManager;

	public int health = 100;
	bool broken =false;
	public GameObject brokenTreeObject;
	public AudioClip treeCutSound;

	public GameObject woodPoppup;
	public Text woodText;

	void Start () {
	}
	
	void Update () {
	}


	public void DamageTree(){
		if(!broken &&health>0){
			// Starting from 100, four hits run 75, 50, 25, 0, so the fourth triggers OnDeath.
			health -=25;

			// check if tree is done
			if(health ==0){
				broken = true;
				OnDeath();
			}
		}
	}

	public void OnDeath(){
		if(treeCutSound)GetComponent<AudioSource>().PlayOneShot(treeCutSound);
		Instantiate(brokenTreeObject,transform.position,Quaternion.identity);

		gameManager.wood++;
		woodPoppup.SetActive(true);
		woodText.text = gameManager.wood.ToString()+"/4";

		gameManager.arrow.IncrementTarget();

		if(gameManager.wood==4){
			gameManager.StartCoroutine("LevelComplete",2);
		}

		gameObject.SetActive(false);
	}

}
