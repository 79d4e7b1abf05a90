/*
 * Turns the object about the z axis to point at the mouse cursor. While the left button is held,
 * it spawns a copy of clone at the spout each frame and launches it along the spout's negative
 * right axis at pressure. The spout is found by tag in Start, and the sound restarts at most once
 * per cooldown.
 */
using UnityEngine;

public class PowerWasher : MonoBehaviour
{
    private Vector3 mousePos;
    private Transform target;
    private Vector3 objectPos;
    private float angle;
    public GameObject clone;
    public GameObject spout;
    public AudioClip otherClip;

    public float pressure = 10;

    float timeStamp;
    float cooldown = 0.25f;

    // Start is called before the first frame update
    void Start()
    {
        spout = GameObject.FindGameObjectWithTag("Spout");
        target = transform;
    }

    // Update is called once per frame
    void Update()
    {
        //Rotation
        mousePos = Input.mousePosition;

        mousePos.z = GameObject.FindGameObjectWithTag("MainCamera").transform.position.z - GameObject.FindGameObjectWithTag("Player").transform.position.z;
        if (mousePos.z < 0)
            mousePos.z = -mousePos.z;

        objectPos = Camera.main.WorldToScreenPoint(target.position);

        // This is the screen-space offset from the object to the cursor. Atan2 turns it into
        // degrees: straight up gives 90 and straight left gives 180.
        mousePos.x = mousePos.x - objectPos.x;
        mousePos.y = mousePos.y - objectPos.y;
        
        angle = Mathf.Atan2(mousePos.y, mousePos.x) * (180 / Mathf.PI);

        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));



        //Spray physics

        if(Input.GetMouseButton(0))
        {
            // timeStamp starts at 0, so the first press plays at once. Each play then blocks
            // further plays for 0.25 seconds.
            if (timeStamp <= Time.time)
            {
                //set the new time that must be exceeded
                timeStamp = Time.time + cooldown;

                //Changing the sound clip
                AudioSource a = GetComponent<AudioSource>();
               a.Play();

                a.clip = otherClip;
            }

                // Spawning is not gated by the cooldown, so one clone appears every frame the
                // button is held.
                GameObject cloneInstance = Instantiate(clone, spout.transform.position, spout.transform.rotation);
            Debug.Log(-spout.transform.right);

                cloneInstance.GetComponent<Rigidbody>().velocity = -spout.transform.right * pressure;
       
        }
    }
}
