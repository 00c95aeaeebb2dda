/*
 * Counts a home goal when a ball whose Shooting.canScore is still true enters this trigger. The
 * sound and banner start at once, and the home score rises half a second later.
 */
using UnityEngine;



public class HomeGoalScoredTrigger : MonoBehaviour

{

	CanvasController canvasController;

	AudioSource goalSound;



	void Start()

	{

		canvasController = GameObject.Find("CanvasController").GetComponent<CanvasController>();

		goalSound = GetComponentInChildren<AudioSource>();

	}



	private void OnTriggerEnter(Collider target)

	{

		if (target.gameObject.tag == "Ball" && target.gameObject.GetComponent<Shooting>().canScore == true)

		{

			goalSound.Play();



			canvasController.Goal();

			Invoke("DelayedGoal", 0.5f);

			Destroy(target.gameObject, 1f);

			// Clearing the flag stops a re-entry during the one-second delay before destruction
			// from counting again.
			target.gameObject.GetComponent<Shooting>().canScore = false;

		}

	}



	void DelayedGoal()

	{

		canvasController.HomeGoal();

	}

}
