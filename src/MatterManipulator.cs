/*
 * Drags props with the mouse: a line follows the cursor, and while the left button is held a
 * layer-masked ray toward the cursor grabs any "prop" it hits, giving it the grip material and
 * moving it to the cursor. Releasing restores the magnet material and drops the prop.
 */
using UnityEngine;

public class MatterManipulator : MonoBehaviour {
    public LayerMask lm;
    RaycastHit2D hit;
    Vector3 mousepos;
    LineRenderer lr;
    public Material[] mats; //0 is magnet, 1 is grip
    GameObject temp = null;

    /// <summary>
    /// A grabbed prop keeps following for this many held frames after the ray last hit it; with 3,
    /// it moves three more frames and then stops being moved.
    /// </summary>
    int count = 3;
    int aCount = 0;

	// Use this for initialization
	void Start () {    
        lr = GetComponent<LineRenderer>();
    }
    
	// Update is called once per frame
	void Update () {

        mousepos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        lr.SetPosition(0, transform.position);
        // Keeps this object's z so the line stays in its plane rather than the camera's.
        lr.SetPosition(1, new Vector3(mousepos.x, mousepos.y, transform.position.z));

        if (Input.GetMouseButton(0) == true)
        {
            lr.enabled = true;
            // The ray ends at the cursor, so props beyond it are ignored.
            hit = Physics2D.Raycast(transform.position, mousepos - transform.position, Vector2.Distance(transform.position, mousepos), lm);
            if (temp != null && aCount > 0)
            {
                aCount--;
                temp.GetComponent<SpriteRenderer>().material = mats[1];
                temp.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                temp.GetComponent<Rigidbody2D>().MovePosition(mousepos);
            }
            if (hit)
            {
                lr.SetPosition(1, new Vector3(hit.point.x, hit.point.y, transform.position.z));
            }

            


            if (hit && hit.collider.gameObject.tag == "prop")
            {
                aCount = count;
                temp = hit.collider.gameObject;
                temp.GetComponent<SpriteRenderer>().material = mats[1];
                temp.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                temp.GetComponent<Rigidbody2D>().MovePosition(mousepos);
            }
        }
        else
        {
            lr.enabled = false;

            if (temp != null)
            {
                temp.GetComponent<SpriteRenderer>().material = mats[0];
                temp.GetComponent<Rigidbody2D>().isKinematic = false;
                temp = null;
            }
        }
    }
}
