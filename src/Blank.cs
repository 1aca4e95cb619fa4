using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty component: Start and Update do nothing each frame.
/// </summary>
public class Blank : MonoBehaviour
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
