/*
 * Swaps to the pressed sprite and hides every listed brick while something touches it, and
 * restores both when contact ends; Update also keeps re-applying the flag to all bricks each
 * frame, so they stay hidden or shown even if changed elsewhere.
 */
using UnityEngine;

public class AllPressedButton : MonoBehaviour {

    public Sprite pressed;
    public GameObject[] bricks;

    private Sprite initial;
    private bool pressedb;

    // Use this for initialization
    void Start () {
        // Kept so the exit handler can put back the unpressed look.
        initial = GetComponent<SpriteRenderer>().sprite;
    }
	
	// Update is called once per frame
	void Update () {

        if (pressedb) {
            for (int i = 0; i < bricks.Length; i++) {
                bricks[i].SetActive(false);
            }
        } else {
            for (int i = 0; i < bricks.Length; i++) {
                bricks[i].SetActive(true);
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
