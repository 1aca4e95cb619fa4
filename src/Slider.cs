using UnityEngine;

public class Slider : MonoBehaviour {

    public GameObject booster;

    float min = -0.023f, max = 0.023f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        // Limits the slider to between -0.023 and 0.023 on local y.
        if(transform.localPosition.y > max)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, max, transform.localPosition.z);
        }
        if (transform.localPosition.y < min)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, min, transform.localPosition.z);
        }

        float referenceValue = 0.00023f;
        // At max, 0.023 divided by 0.00023 gives 100, and 0.9 times that turns the booster 90
        // degrees.
        float curValue = transform.localPosition.y / referenceValue; //This is the current value which is the slider's local position
                                                                      //divided by the reference value.

        float newRotation = 0.9f * curValue;

        booster.transform.localRotation = Quaternion.Euler(0, 0, newRotation);
    }

}
