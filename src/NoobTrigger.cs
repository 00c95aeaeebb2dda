/*
 * When a Ball enters this trigger, it removes the ball after one second and asks PracticeManager
 * to fade the screen and respawn the car.
 */
using UnityEngine;

public class NoobTrigger : MonoBehaviour {


    PracticeManager manager;
	// Use this for initialization
	void Start () {
        manager = GameObject.Find("PracticeManager").GetComponent<PracticeManager>();
	}
	
    void OnTriggerEnter(Collider target)
    {

        if (target.tag == "Ball")
        {
            Destroy(target.gameObject, 1);
            manager.Animation();


            
        }

    }
}
