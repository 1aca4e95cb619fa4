using UnityEngine;
using UnityEngine.SceneManagement;

public class restart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKeyDown(KeyCode.R))
        {
            // Reloads the scene currently loaded, which resets all its objects and dialogs.
            SceneManager.LoadScene(Application.loadedLevelName);
        }
	}
}
