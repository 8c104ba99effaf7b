/*
 * Points its own transform at each target in turn, stopping after the last.
 */
using UnityEngine;


public class ArrowScript : MonoBehaviour {

	public Transform[] targets;
	public int currentTarget;

	void Update () {
		if (currentTarget < targets.Length) {
			transform.LookAt (targets[currentTarget]);
		}
	}

	public void IncrementTarget () {
		currentTarget++;
	}
}
