/*
 * Pushes the ball when a Car hits it. It adds a force along the car's forward axis of five times
 * the car's speed, and one along its up axis equal to the speed. Both are scaled by 1 plus the
 * car's mass over 10000, so a car of mass 1500 at speed 10 gives forces of 57.5 and 11.5.
 */
using UnityEngine;

public class Shooting : MonoBehaviour {

    Rigidbody myRigidbody;

    public bool canScore = true;

    float weightMultiplier;

	// Use this for initialization
	void Start () {

        canScore = true;
        myRigidbody = GetComponent<Rigidbody>();

        
    }
	

    void OnCollisionEnter (Collision target)
    {

        if(target.gameObject.tag == "Car")
        {

            weightMultiplier = 1 + (target.gameObject.GetComponent<Rigidbody>().mass / 10000);

            myRigidbody.AddForce(target.gameObject.transform.forward * target.gameObject.GetComponent<Rigidbody>().velocity.magnitude * 5 * weightMultiplier);
            myRigidbody.AddForce(target.gameObject.transform.up * target.gameObject.GetComponent<Rigidbody>().velocity.magnitude * weightMultiplier);
        }

    }




}
