using UnityEngine;

/// <summary>
/// Tool pickup driven by solid collision; the object's own tag selects which player child to show.
/// </summary>
public class Pickup : MonoBehaviour
{
    private string pickup;

    // Start is called before the first frame update
    void Start()
    {
        // Read once at start, so later tag changes are ignored.
        pickup = gameObject.tag;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter(Collision collision)
    {
        if(collision.collider.tag == "Player")
        {
            if (pickup == "Screwdriver")
            {
                GameObject.FindGameObjectWithTag("Player").transform.GetChild(0).gameObject.SetActive(true);
            }
            else if(pickup == "Weldtorch")
            {
                GameObject.FindGameObjectWithTag("Player").transform.GetChild(1).gameObject.SetActive(true);
            }
            else if(pickup == "Wrench")
            {
                GameObject.FindGameObjectWithTag("Player").transform.GetChild(2).gameObject.SetActive(true);
            }
            else if(pickup == "Powerwasher")
            {
                GameObject.FindGameObjectWithTag("Player").transform.GetChild(3).gameObject.SetActive(true);
            }
            // The player's own pickup then shows that tool alone and marks it as held.
            collision.collider.SendMessage("OnTriggerEnter", GetComponent<Collider>());

            // Destroyed on any player contact, even when the tag matches no tool.
            Destroy(gameObject);
        }
    }

}
