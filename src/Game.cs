using UnityEngine;

/// <summary>
/// Empty component with no per-frame behaviour; attaching it changes nothing.
/// </summary>
public class Game : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
