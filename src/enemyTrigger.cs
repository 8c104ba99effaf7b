/*
 * Three seconds after the object starts, sets huntPlayer on the AI component of each listed enemy.
 */
using UnityEngine;
using System.Collections;


public class enemyTrigger : MonoBehaviour {
	public GameObject[] enemies;


	void Start () {
		StartCoroutine ("enemytrigger");
	}
	public IEnumerator enemytrigger () {
		yield return new WaitForSeconds (3f);
		foreach (GameObject obj in enemies) {
			obj.GetComponent<AI>().huntPlayer = true;
		}

	}
	void Update () {
	
	}
}
