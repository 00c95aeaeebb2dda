/*
 * When a Ball leaves this trigger, it counts one shot on PracticeManager and clears canShot, so
 * later exits are ignored while canShot stays false.
 */
using UnityEngine;

public class ShotScript : MonoBehaviour {


    
    public PracticeManager manager;
    public bool canShot = true;
    
	// Use this for initialization
	void Start () {

        
        manager = GameObject.Find("PracticeManager").GetComponent<PracticeManager>();
	
	}
	
    void OnTriggerExit(Collider target)
    {

        if (target.tag == "Ball" && canShot)
        {
            
            manager.Shot();

            canShot = false;

        }
    }
 
    
}
