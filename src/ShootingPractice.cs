/*
 * Works like Shooting but without the mass multiplier. On a Car collision it adds a force along
 * the car's forward axis of five times the car's speed, and along its up axis equal to that speed.
 */
using UnityEngine;

public class ShootingPractice : MonoBehaviour {

    Rigidbody myRigidbody;

   

    

	// Use this for initialization
	void Start () {

      
        myRigidbody = GetComponent<Rigidbody>();

        
    }
	

    void OnCollisionEnter (Collision target)
    {

        if(target.gameObject.tag == "Car")
        {
            myRigidbody.AddForce(target.gameObject.transform.forward * target.gameObject.GetComponent<Rigidbody>().velocity.magnitude * 5);
            myRigidbody.AddForce(target.gameObject.transform.up * target.gameObject.GetComponent<Rigidbody>().velocity.magnitude);
        }

            
    }

   

   

}
