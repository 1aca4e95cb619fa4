/*
 * When the player touches it, switches the player's animator to withHand, enables HandMove, puts
 * PlayerMovement into secondStage, shows the hand and hides this pickup, so it can fire only once.
 */
using UnityEngine;

public class PickGun : MonoBehaviour {

    public RuntimeAnimatorController withHand;
    public GameObject hand;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        
        if (col.gameObject.tag == "Player")
        {
            col.gameObject.GetComponent<Animator>().runtimeAnimatorController = withHand;
            col.gameObject.GetComponent<HandMove>().enabled=true;
            col.gameObject.GetComponent<PlayerMovement>().secondStage = true;
            hand.SetActive(true);
            gameObject.SetActive(false);
            
        }
    }
}
