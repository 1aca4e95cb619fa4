/*
 * Acts as a pressure switch: a collision shows the pressed sprite and hides the listed bricks, and
 * leaving restores both. Update only re-hides bricks while pressed and leaves them alone
 * otherwise.
 */
using UnityEngine;

public class Button : MonoBehaviour {

    public Sprite pressed;
    public GameObject[] bricks;

    private Sprite initial;
    private bool pressedb;

    // Use this for initialization
    void Start () {
        // Kept so the exit handler can restore the unpressed sprite.
        initial = GetComponent<SpriteRenderer>().sprite;
    }
	
	// Update is called once per frame
	void Update () {

        if (pressedb) {
            for (int i = 0; i < bricks.Length; i++)
            {
                bricks[i].SetActive(false);
            }
        }
    }

    void OnCollisionEnter2D()
    {
        GetComponent<SpriteRenderer>().sprite = pressed;
        pressedb = true;
        for (int i = 0; i < bricks.Length; i++)
        {
            bricks[i].SetActive(false);
        }
    }

    void OnCollisionExit2D()
    {
        GetComponent<SpriteRenderer>().sprite = initial;
        pressedb = false;
        for (int i = 0; i < bricks.Length; i++)
        {
            bricks[i].SetActive(true);
        }
    }
}
