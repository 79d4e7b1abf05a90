using UnityEngine;

public class Water : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider coll) {
		// Water destroys oil but survives the hit.
		if(coll.tag == "Oil") {
			Destroy(coll.gameObject);
        }
        else if(coll.tag == "Water") {
            // Lets water projectiles pass through one another.
            Physics.IgnoreCollision(coll, GetComponent<Collider>());
        }else {
			// Any other trigger, including untagged ones, destroys the water.
			Destroy(gameObject);
			Debug.Log (coll.tag);
		}
    }
}
