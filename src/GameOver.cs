/*
 * Any trigger entry fades the panel and shows the text; 7 seconds later it shows "The End." and
 * after 7 more it loads the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GameOver : MonoBehaviour {


    public GameObject panel;

    [TextArea(3, 10)]
    public string text;

    private float time;
    private bool triggered;
    private bool endShown;


    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (triggered) time += Time.deltaTime;

        // The first pass only swaps in the final line and resets the timer; the second loads the
        // menu.
        if(time >= 7)
        {
            if(endShown) SceneManager.LoadScene("mainMenu");
            panel.GetComponentInChildren<Text>().text = "The End.";
            endShown = true;
            time = 0;
        }
		
	}

    void OnTriggerEnter2D()
    {
        triggered = true;
        panel.GetComponent<Animator>().SetTrigger("fadeOut");
        panel.GetComponentInChildren<Text>().text = text;
    }

}
