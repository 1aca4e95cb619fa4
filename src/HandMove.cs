using UnityEngine;

public class HandMove : MonoBehaviour {

    public GameObject hand;
    public float Offset;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // The mouse is read in world space so the angle matches where the cursor points.
        Vector3 Diference = Camera.main.ScreenToWorldPoint(Input.mousePosition) - hand.transform.position;
        Diference.Normalize();
        float rotz = Mathf.Atan2(Diference.y, Diference.x) * Mathf.Rad2Deg;

        // Offset turns the sprite so its drawn direction lines up with the aim angle.
        hand.transform.rotation = Quaternion.Euler(0, 0, rotz + Offset);
	}
}
