using UnityEngine;

/// <summary>
/// AI role of a spawned car. CanvasController sets one of these flags on each car it spawns.
/// </summary>
public class ForwardAi : MonoBehaviour {

	public bool enemystriker;

	public bool enemygoalkeeper;

	public bool mygoalkeeper;

	public bool mystriker;

}
