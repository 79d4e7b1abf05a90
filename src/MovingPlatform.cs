/*
 * Moves its object vertically by speed every frame and wraps it inside a band of local y centred
 * on offset. It also acts as a one-way platform: the BoxCollider is disabled while the player
 * holds down or rises faster than 1 unit per second. The player is looked up once by tag in Start.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    GameObject player;
    public float speed = 0.1f;
    public float max;
    public float offset;

    public bool rising = true;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        // A max of 0 is treated as unset, so the band defaults to offset ± 0.45.
        if(max == 0)
        {
            max = 0.45f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //if mesh renderer is on
        if (GetComponent<MeshRenderer>() != null)
        {
            //if player is pressing down or heading up, turn collider off
            if (Input.GetKey("s") || Input.GetKey(KeyCode.DownArrow) || player.GetComponent<Rigidbody>().velocity.y > 1)
            {
                // This lets the player drop down through the platform or jump up through it.
                GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                GetComponent<BoxCollider>().enabled = true;
            }
        }


        if (rising == true)
        {
            // The step is applied in world space but the bounds are checked in local space. Rising
            // with offset 0, passing y 0.45 snaps the platform to -0.45, so it loops instead of
            // reversing.
            transform.position = new Vector3(transform.position.x, transform.position.y+speed, transform.position.z);
            if (transform.localPosition.y > max+offset)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, -max+offset, transform.localPosition.z);
            }
        }

        else
        {
            transform.position = new Vector3(transform.position.x, transform.position.y-speed, transform.position.z);
            if (transform.localPosition.y < -max + offset)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, max+offset, transform.localPosition.z);
            }
        }
    }
}
