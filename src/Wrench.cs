/*
 * While this object's trigger overlaps the Nut-tagged collider, each E press turns the nut found
 * in Start by 60°. The sixth turn (turns > 5) marks the job done and shows the first canvas child;
 * further presses are ignored.
 */
using UnityEngine;

public class Wrench : MonoBehaviour
{

	GameObject nut;

	bool inzone = false;

	int turns = 0;
	bool done = false;

	// Start is called before the first frame update
	void Start()
	{
		
		nut = GameObject.FindGameObjectWithTag ("Nut");
	}

	// Update is called once per frame
	void Update()
	{
		
		if (Input.GetKeyDown (KeyCode.E) && inzone && !done) {
			nut.transform.Rotate (0, 0, 60);
			turns++;
			if (turns > 5) {
				Finished ();
			}
		}


	
	}

	void OnTriggerEnter(Collider collider)
	{
		if (collider.tag == "Nut") {
			inzone = true;
		}
	}
	void OnTriggerExit(Collider collider)
	{
		if (collider.tag == "Nut") {
			inzone = false;
		}
	}

	void Finished(){
		done = true;
		GameObject.FindGameObjectWithTag ("Canvas").transform.GetChild (0).gameObject.SetActive (true);
	}
}
