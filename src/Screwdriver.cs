using UnityEngine;

public class Screwdriver : MonoBehaviour
{
	AudioSource audio;

	bool inzone = false;
	GameObject screw; 

    // Start is called before the first frame update
    void Start()
    {
	}

    // Update is called once per frame
    void Update()
    {
		
    }

	//Script for detecting if tool is in a screw
	void OnTriggerStay(Collider coll) {
		// GetKeyDown is true for one frame only, so this works only if E is pressed on a frame
		// when this trigger is reported.
		if(coll.tag == "Screw" && (Input.GetKeyDown (KeyCode.E))) {
			Debug.Log("Tightened");
			// Untagging marks the screw as done and keeps the objective check from finding it
			// again.
			coll.tag = "Untagged";
			coll.GetComponent<SpriteRenderer> ().color = Color.black;

			GetComponent<AudioSource> ().Play ();
			Debug.Log (" ");
		}
    }
}
