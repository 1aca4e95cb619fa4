/*
 * Moves the player each frame: reads ground contact from a child GroundCheck, sets horizontal
 * velocity from input, handles facing and jumps only when grounded. Before secondStage, which
 * PickGun sets, facing follows the last input direction through flipX; after it, the whole
 * transform is mirrored toward the mouse.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {

    public float speed = 5;
    public float jumpForce;

    Animator animator;
    Rigidbody2D rg;
    SpriteRenderer sr;

    bool grounded;
    bool turnedLeft = true;
    public bool secondStage;

    Vector3 mousepos;


	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
        rg = GetComponent<Rigidbody2D>();
        sr = GetComponent<SpriteRenderer>();
    }
	
	// Update is called once per frame
	void Update () {

        // Read every frame, so jumps use the latest trigger contact.
        grounded = GetComponentInChildren<GroundCheck>().grounded;                                                                                //Sahne boolean hodnotu grounded z falesneho skriptu GroundCheck

        mousepos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        animator.SetFloat("speed", Mathf.Abs(Input.GetAxis("Horizontal")));                                                                     //Uklada posledni rychlostni hodnotu pohybu

        Vector2 vel = rg.velocity;
        // Input sets velocity only while speed is below 14, so faster outside pushes either way are kept.
        if (Mathf.Abs(vel.x) < 14)
        {
            rg.velocity = new Vector2(Input.GetAxis("Horizontal") * speed, rg.velocity.y);
        }

            // Reset each frame and set again from turnedLeft only before secondStage, so after the
            // switch flipX stays false and the scale sign does the facing.
            sr.flipX = false;
        if (Input.GetAxis("Horizontal") < 0 && !secondStage)
        {
            turnedLeft = true;
        }
        else if(Input.GetAxis("Horizontal") > 0 && !secondStage)
        {
            turnedLeft = false;
        }
        // When the mouse x equals the player's x, the scale is left as it was.
        if(secondStage && mousepos.x < transform.position.x)
        {
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        }
        else if (secondStage && mousepos.x > transform.position.x)
        {
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        }


        if (!secondStage)
        {
            sr.flipX = turnedLeft;
        }

        if (Input.GetButtonDown("Jump") && grounded)
        {
            // Replaces only the vertical velocity and keeps horizontal motion.
            rg.velocity = new Vector2(rg.velocity.x, jumpForce);

        }
        animator.SetBool("grounded", grounded);
    }
}
