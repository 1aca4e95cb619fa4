using UnityEngine;

public class GroundCheck : MonoBehaviour {

    /// <summary>
    /// Follows the trigger's enter and exit, so overlapping colliders can clear it early.
    /// </summary>
    public bool grounded = false;

	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D ()
    {
        grounded = true;
    }

    void OnTriggerExit2D ()
    {
        grounded = false;
    }
}
