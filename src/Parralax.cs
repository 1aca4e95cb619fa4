using UnityEngine;

public class Parralax : MonoBehaviour {

    public GameObject[] bgs;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        // Dividing by 40 moves the far layer half as much as the nearer one divided by 20; camera
        // x 400 puts them at 50 and 40.
        bgs[1].transform.position = new Vector3 (-Camera.main.transform.position.x / 40 +60, bgs[1].transform.position.y, bgs[1].transform.position.z);
        bgs[0].transform.position = new Vector3 (-Camera.main.transform.position.x / 20 +60, bgs[0].transform.position.y, bgs[0].transform.position.z);
    }

}
