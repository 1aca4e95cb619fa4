using UnityEngine;
using UnityEngine.SceneManagement;


public class Menucontroller : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

    }

    /// <summary>
    /// Quit does nothing in the editor and only closes a built player.
    /// </summary>
    public void exit()
    {
       Application.Quit();
    }

    public void play()
    {
        // The scene name must match the name in build settings.
        SceneManager.LoadScene("main");
    }
}
