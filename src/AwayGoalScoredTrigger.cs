/*
 * Counts an away goal when a ball whose Shooting.canScore is still true enters this trigger. The
 * sound and banner start at once, and the away score rises half a second later.
 */
using UnityEngine;



public class AwayGoalScoredTrigger : MonoBehaviour

{

	private CanvasController canvasController;

	private AudioSource goalSound;



	void Start ()

	{

		canvasController = GameObject.Find("CanvasController").GetComponent<CanvasController>(); 

		goalSound = GetComponentInChildren<AudioSource>();

	}

	

	private void OnTriggerEnter (Collider target)

	{

		if (target.gameObject.tag == "Ball" && target.gameObject.GetComponent<Shooting>().canScore == true)

		{

			goalSound.Play();

			canvasController.Goal();

			Invoke("DelayedGoal", 0.5f);

			Destroy(target.gameObject, 1f);

			// Clearing the flag stops the same ball from scoring twice if it re-enters during the
			// one-second delay before it is destroyed.
			target.gameObject.GetComponent<Shooting>().canScore = false;

		}

	}



	void DelayedGoal()

	{

		canvasController.AwayGoal();

	}

}
