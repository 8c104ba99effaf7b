using UnityEngine;
public class activ_objects : MonoBehaviour {
	public GameObject[] Activa;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnTriggerEnter(Collider col){
		if(col.gameObject.tag=="Player"){
			// Disabling itself makes this a one-shot trigger for the first Player entry.
			gameObject.SetActive (false);
			foreach (GameObject obj in Activa) {
				obj.SetActive (true);
			}
		}

	}
}
