/*
 * When a Ball collides with this object, it starts PracticeManager's fade and respawn and removes
 * the ball after one second, letting FixedUpdate spawn the next one.
 */
using UnityEngine;

public class WallCollider : MonoBehaviour {

    PracticeManager manager;

	// Use this for initialization
	void Start () {

        manager = GameObject.Find("PracticeManager").GetComponent<PracticeManager>();
	
	}
	
    void OnCollisionEnter(Collision target)
    {

        if (target.gameObject.tag == "Ball")
        {
            manager.Animation();

            Destroy(target.gameObject, 1);

        }
    }
}
