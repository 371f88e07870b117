/*
 * Lowers this object toward a target each frame while it is above it. Once its height above the
 * target falls below bottomPoint, it retags its first child as "body", stops its animation, faces
 * the player and hides its mesh. Start must run first so rend is set.
 */
using System;
using UnityEngine;

[Serializable]
public class ParachuteMovement : MonoBehaviour
{
	public float verticalDistance = 0f;
	public float maxMovementSpeed;
	public Transform target;
	[NonSerializedAttribute]
	public static bool heliDepart;
	public GameObject heliChild;
	public float bottomPoint;
	public float speedDiv = 8f;
	public float distance = 0f;
	public MeshRenderer rend;
	public GameObject player;

	public virtual void Start()
	{
		rend = GetComponent<MeshRenderer>();
		rend.enabled = true;
		heliDepart = false;
	}

	public virtual void Update()
	{
		// Height above the target only: at y 12 over a target at y 2 this is 10, and zero or less
		// stops the movement.
		distance = transform.position.y - target.position.y;
		Debug.Log(distance);

		if (distance <= 0)
		{
		}
		else
		{
			// Calculate the direction towards the player
			var movementDirection = target.position - transform.position;

			// Add the GameObject's height
			movementDirection.y = movementDirection.y + verticalDistance;

			// Move towards the target
			// Don't overshoot
			// Move at the maximum speed

				transform.position += Vector3.Min(movementDirection * Time.deltaTime / speedDiv, movementDirection.normalized * maxMovementSpeed * Time.deltaTime / 8);
		}

		// This check runs every frame, so after landing the retag, stop, turn and hide repeat each
		// frame.
		if (distance >= bottomPoint)
		{
		}
		else
		{
			gameObject.transform.GetChild(0).tag = "body";
			GetComponent<Animation>().Stop();
			transform.LookAt(player.transform.position);
			rend.enabled = false;
		}
	}

	public virtual void Main()
	{
	}
}
