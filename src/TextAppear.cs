using UnityEngine;

/// <summary>
/// Shows objective markers as the Oil, Crack and Screw tags disappear, then the final text once all
/// three are gone.
/// </summary>
public class TextAppear : MonoBehaviour
{
	/// <summary>
	/// Each flag is cleared on first completion, so obj counts each objective once and stops at 3.
	/// </summary>
	int obj;
	bool Oil = true;
	bool Crack = true;
	bool Screw = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
		//Find if objectives are completed
		if (GameObject.FindGameObjectWithTag ("Oil") == null && Oil) {
			// Canvas children 1 to 3 are the oil, crack and screw markers; child 0 is set by the
			// wrench.
			GameObject.FindGameObjectWithTag ("Canvas").transform.GetChild (1).gameObject.SetActive (true);
			Oil = false;
			obj++;
		}
		if (GameObject.FindGameObjectWithTag ("Crack") == null && Crack) {
			GameObject.FindGameObjectWithTag ("Canvas").transform.GetChild (2).gameObject.SetActive (true);
			Crack = false;
			obj++;
		}
		if (GameObject.FindGameObjectWithTag ("Screw") == null && Screw) {
			GameObject.FindGameObjectWithTag ("Canvas").transform.GetChild (3).gameObject.SetActive (true);
			Screw = false;
			obj++;
		}

		//If all were completed, show the text
		if (obj >= 3) {
			// Runs every frame after completion, repeating the tag lookups.
			GameOver ();
		}
			
    }

	void GameOver(){
		GameObject finish = GameObject.FindGameObjectWithTag ("Finish");
		// After the first call the object is inactive, so the lookup returns null and this is
		// skipped.
		if (finish != null) {
			finish.SetActive (false);
		}
		GameObject.FindGameObjectWithTag ("Text").GetComponent<SpriteRenderer>().enabled= true;
	}
}
