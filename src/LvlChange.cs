/*
 * Any trigger entry starts the panel fade-out and a 0.4-second countdown, after which the scene
 * named by lvl loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LvlChange : MonoBehaviour {

    public string lvl;

    bool changeLvl;
    public GameObject pnl;
    float time = 0.4f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (changeLvl) time -= Time.deltaTime;

        // The timer only drops once changeLvl is set, so loading waits for a trigger.
        if(time <= 0)
        {
            SceneManager.LoadScene(lvl);
        }	
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        changeLvl = true;
        pnl.GetComponent<Animator>().SetTrigger("fadeOut");
    }
}
