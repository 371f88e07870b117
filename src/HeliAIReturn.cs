using System;
using UnityEngine;

/// <summary>
/// Moves toward target each frame and deactivates its own GameObject once within 2 units; the move
/// still runs in the frame it deactivates.
/// </summary>
[Serializable]
public class HeliAIReturn : MonoBehaviour
{
	public float verticalDistance = 0f;
	public float maxMovementSpeed;
	public Transform target;
	[NonSerializedAttribute]
	public static bool heliDepart;
	public GameObject heliChild;

	public virtual void Start()
	{
		// Static, so every instance shares this flag and each Start resets it.
		heliDepart = false;
	}

	public virtual void Update()
	{
		var d = (target.position - transform.position).magnitude;

		if (d >= 2)
		{
		}
		else
		{
			gameObject.SetActive(false);
		}

		// Calculate the direction towards the player
		var movementDirection = target.position - transform.position;

		// Add the GameObject's height
		movementDirection.y = movementDirection.y + verticalDistance;

		// Move towards the target
		// Don't overshoot
		// Move at the maximum speed

			transform.position += Vector3.Min(movementDirection * Time.deltaTime, movementDirection.normalized * maxMovementSpeed * Time.deltaTime);
	}

	public virtual void Main()
	{
	}
}
