using UnityEngine;
using UnityEngine.UI;

public class DeathTrigger : MonoBehaviour {

    public GameObject panel;

    [TextArea(3,10)]
    public string deathText;


    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    /// <summary>
    /// Only the Player tag starts the fade; the panel needs an Animator with a fadeOut trigger and
    /// a Text child.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            panel.GetComponent<Animator>().SetTrigger("fadeOut");
            panel.GetComponentInChildren<Text>().text = deathText;
        }
    }
}
