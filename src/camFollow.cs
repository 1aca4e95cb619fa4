/*
 * Moves the camera toward the player at speed units per second whenever it is farther than
 * distance, and then clamps its position to the box set by left, right, bottom and top.
 */
using UnityEngine;

public class camFollow : MonoBehaviour
{

    public float top, bottom, left, right;
    public float speed;
    public float distance;
    public GameObject player;

    public float camZ = -10f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Following only happens while inside the box; the clamps below pull any overshoot back in
        // the same frame.
        if (transform.position.x <= right && transform.position.x >= left && transform.position.y >= bottom && transform.position.y <= top)
        {

            if (Vector3.Distance(player.transform.position, transform.position) > distance)
            {
                transform.position = Vector3.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
                // Keeps z fixed so the camera never moves to the player's depth.
                transform.position = new Vector3(transform.position.x, transform.position.y, -10f);
            }
        }
        if (transform.position.x > right)
        {
            transform.position = new Vector3(right, transform.position.y, camZ);
        }
        else if (transform.position.x < left)
        {
            transform.position = new Vector3(left, transform.position.y, camZ);
        }

        if(transform.position.y < bottom)
        {
            transform.position = new Vector3(transform.position.x, bottom, camZ);
        }
        else if (transform.position.y > top)
        {
            transform.position = new Vector3(transform.position.x, top, camZ);
        }

    }
}
