/*
 * Awards odds × 1000 points, truncated to an int, to PracticeManager when a Ball-tagged object
 * leaves this trigger, then destroys it. For example, odds 1.25 adds 1250.
 */
using UnityEngine;



public class GoalTrigger : MonoBehaviour {



	public PracticeManager manager;



	public float odds;

	// Use this for initialization

	void Start () {

		manager = GameObject.Find("PracticeManager").GetComponent<PracticeManager>();

	}



	private void OnTriggerExit(Collider target)

	{

		if (target.tag == "Ball")

		{

			manager.score += (int)(odds * 1000);

			manager.ScoreGained();

			manager.Animation();



			Destroy(target.gameObject);

		}

	}







}
