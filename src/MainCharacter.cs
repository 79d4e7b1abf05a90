/*
 * Drives the player through the physics body, tool switching and tool pickups. Each frame Update
 * works out whether the character is grounded with three short downward raycasts, updates the
 * animator, clamps horizontal speed, applies movement and jump input, and flips the model to face
 * its motion. On Q it switches to the next owned tool. The tools are the first four children, in
 * the order screwdriver, weld torch, wrench, power washer. Update and OnTriggerEnter share the
 * have-flags and which child is active.
 */
using UnityEngine;

public class MainCharacter : MonoBehaviour
{
    //Floats
    public float walkspeed = 4f;
    public float jumpheight = 5f;
    public float airspeed = 0.5f;
    /// <summary>
    /// The limit on the size of the x velocity. It is enforced before input is applied, so air
    /// control can push past it for one frame: 4 + 0.5 = 4.5 is clamped back to 4 on the next
    /// frame.
    /// </summary>
    public float maxHorz = 4f;

    /// <summary>
    /// Set only in OnTriggerEnter and never cleared. Q switching only moves to a tool whose flag is
    /// true.
    /// </summary>
    bool haveScrewdriver = false;
    bool haveWeldtorch = false;
    bool haveWrench = false;
    bool havePowerwasher = false;
    /// <summary>
    /// Horizontal axis value in the range -1 to 1, read every frame.
    /// </summary>
    float h;

    //Components
    private Rigidbody rb;
    private Transform tf;

    //Bools
    bool right = false;

    /// <summary>
    /// 1 means grounded and 0 means airborne. It is recomputed from the raycasts at the start of
    /// every Update.
    /// </summary>
    int jump = 0;

    Animator anim;

    void Start()
    {
        //Getting Components
        anim = GetComponent<Animator>();
        rb = gameObject.GetComponent<Rigidbody>();
        tf = gameObject.GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        // Exit the game when Escape or F1 is pressed
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.F1)) 
		{
			Debug.Log ("");
			Application.Quit ();
		}

        //find if current object is grounded
        RaycastHit hit;

        // Casts rays 0.3 units down from the pivot and from 0.19 to either side. A hit from any of
        // the three counts as grounded, so standing with only one edge on a ledge still allows
        // jumping.
        if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y, transform.position.z), Vector3.down, out hit, 0.3f) ||    //middle
                Physics.Raycast(new Vector3(transform.position.x + 0.19f, transform.position.y, transform.position.z), Vector3.down, out hit, 0.3f) ||     //right
                Physics.Raycast(new Vector3(transform.position.x - 0.19f, transform.position.y, transform.position.z), Vector3.down, out hit, 0.3f))      //left
            jump = 1;
        else
            jump = 0;

        // The animator's Jumping flag is simply the inverse of grounded.
        if (jump == 1)
            anim.SetBool("Jumping", false);
        else
            anim.SetBool("Jumping", true);



        //Conditional for Movement Animation
        if (rb.velocity.x > 0)
            anim.SetFloat("Speed", rb.velocity.x);
        else
            anim.SetFloat("Speed", -rb.velocity.x);

        
        // Clamps only the x component and leaves vertical and depth velocity untouched.
        if(rb.velocity.x > maxHorz)
        {
            rb.velocity = new Vector3(maxHorz, rb.velocity.y, rb.velocity.z);
        }
        else if(rb.velocity.x < -maxHorz)
        {
            rb.velocity = new Vector3(-maxHorz, rb.velocity.y, rb.velocity.z);
        }


        h = Input.GetAxis("Horizontal");

        //MOVEMENT-------------------------------------------------------------------------------------------------

        //jump
        if(Input.GetKey(KeyCode.Space) && jump == 1)
        {
            // Replaces the vertical velocity outright, cancelling any fall speed. Because GetKey
            // is used, holding Space jumps again as soon as the character lands.
            rb.velocity = new Vector3(rb.velocity.x, jumpheight, rb.velocity.z);

            // Clearing the flag here makes the horizontal block below use air control in the jump
            // frame.
            jump = 0;
        }

        //horizontal
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow))
        {
            if (jump == 1)
            {
                // On the ground the x velocity is set directly, for example h = 1 gives 4.
                rb.velocity = new Vector3(h * walkspeed, rb.velocity.y, rb.velocity.z);
            }
            else
            {
                // In the air the input is added each frame, for example 0.5 per frame at h = 1, so
                // the gain depends on frame rate.
                rb.velocity = new Vector3(rb.velocity.x + h * airspeed, rb.velocity.y, rb.velocity.z);
            }
        }
        else
        {
            if (jump == 1)
            {
                // With no key held, ground speed decays by dividing by 1.3 each frame: 4 becomes
                // about 3.08, then 2.37. The airborne case at 1.01 keeps most of the momentum.
                rb.velocity = new Vector3(rb.velocity.x / 1.3f, rb.velocity.y, rb.velocity.z);
            }
            else
            {
                rb.velocity = new Vector3(rb.velocity.x / 1.01f, rb.velocity.y, rb.velocity.z);
            }
        }

        
        

        // The ±0.1 dead zone stops the model flipping back and forth while damped velocity hovers
        // near zero.
        if (rb.velocity.x > 0.1 && right == false)
        {
            right = true;
            tf.Rotate(0, 180, 0);
        }
        else if (rb.velocity.x < -0.1 && right == true)
        {
            right = false;
            tf.Rotate(0, 180, 0);
        }


        // Tries the tools after the active one in cyclic order 0→1→2→3→0 and activates the first
        // owned one. If none is owned, or no child is active, nothing changes. At least four
        // children are required.
        if(Input.GetKeyDown(KeyCode.Q))
        {
            if (transform.GetChild(0).gameObject.activeSelf == true)
            {
                    if(haveWeldtorch)
                    {
                        transform.GetChild(1).gameObject.SetActive(true);
                        transform.GetChild(0).gameObject.SetActive(false);
                    }
                    else if(haveWrench)
                    {
                        transform.GetChild(2).gameObject.SetActive(true);
                        transform.GetChild(0).gameObject.SetActive(false);
                    }
                    else if(havePowerwasher)
                    {
                        transform.GetChild(3).gameObject.SetActive(true);
                        transform.GetChild(0).gameObject.SetActive(false);
                    }
            }
            else if (transform.GetChild(1).gameObject.activeSelf == true)
            {
                if (haveWrench)
                {
                    transform.GetChild(2).gameObject.SetActive(true);
                    transform.GetChild(1).gameObject.SetActive(false);
                }
                else if (havePowerwasher)
                {
                    transform.GetChild(3).gameObject.SetActive(true);
                    transform.GetChild(1).gameObject.SetActive(false);
                }
                else if (haveScrewdriver)
                {
                    transform.GetChild(0).gameObject.SetActive(true);
                    transform.GetChild(1).gameObject.SetActive(false);
                }
            }
            else if (transform.GetChild(2).gameObject.activeSelf == true)
            {
                if (havePowerwasher)
                {
                    transform.GetChild(3).gameObject.SetActive(true);
                    transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (haveScrewdriver)
                {
                    transform.GetChild(0).gameObject.SetActive(true);
                    transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (haveWeldtorch)
                {
                    transform.GetChild(1).gameObject.SetActive(true);
                    transform.GetChild(2).gameObject.SetActive(false);
                }
            }
            else if (transform.GetChild(3).gameObject.activeSelf == true)
            {
                if (haveScrewdriver)
                {
                    transform.GetChild(0).gameObject.SetActive(true);
                    transform.GetChild(3).gameObject.SetActive(false);
                }
                else if (haveWeldtorch)
                {
                    transform.GetChild(1).gameObject.SetActive(true);
                    transform.GetChild(3).gameObject.SetActive(false);
                }
                else if (haveWrench)
                {
                    transform.GetChild(2).gameObject.SetActive(true);
                    transform.GetChild(3).gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Called by the physics trigger and also through SendMessage from Pickup. A tool tag shows
    /// only that tool's child and marks the tool as owned; any other tag returns early.
    /// </summary>
    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "Screwdriver")
        {
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
            transform.GetChild(3).gameObject.SetActive(false);
            haveScrewdriver = true;
        }
        else if (coll.tag == "Weldtorch")
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(false);
            transform.GetChild(3).gameObject.SetActive(false);
            haveWeldtorch = true;
        }
        else if (coll.tag == "Wrench")
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(3).gameObject.SetActive(false);
            haveWrench = true;
        }
        else if (coll.tag == "Powerwasher")
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
            transform.GetChild(3).gameObject.SetActive(true);
            havePowerwasher = true;
        }
        else
            return;

        // Reached only for one of the four tool tags, so other triggers are never destroyed.
        Destroy(coll.gameObject);
    }
}
