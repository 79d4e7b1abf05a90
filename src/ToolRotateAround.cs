using UnityEngine;

public class ToolRotateAround : MonoBehaviour
{
    GameObject Mount;

    // Start is called before the first frame update
    void Start()
    {
        Mount = GameObject.FindWithTag("Mount");
    }

    // Update is called once per frame
    void Update()
    {
        // Rotation.x is a quaternion component, not an angle in degrees, so the step is a small
        // fraction.
        transform.RotateAround(Vector3.zero, Vector3.right, Mount.transform.rotation.x - transform.rotation.x);
        Debug.Log(" " + Mount.transform.eulerAngles.x + "  " + transform.eulerAngles.x);
    }
}
