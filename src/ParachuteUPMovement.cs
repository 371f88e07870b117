using System;
using UnityEngine;

[Serializable]
public class ParachuteUPMovement : MonoBehaviour
{
	public float verticalDistance = 0f;
	public float maxMovementSpeed;
	public Transform target;
	[NonSerializedAttribute]
	public static bool heliDepart;
	public GameObject heliChild;
	public float bottomPoint;
	public MeshRenderer rend;

	public virtual void Start()
	{
		rend = GetComponent<MeshRenderer>();
		rend.enabled = true;
		heliDepart = false;
	}

	public virtual void Update()
	{
		// Hides the renderer inside bottomPoint; movement stops separately within 5 units.
		var d = (target.position - transform.position).magnitude;

		if (d <= 5)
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

				transform.position += Vector3.Max(movementDirection * Time.deltaTime / 15, movementDirection.normalized * maxMovementSpeed * Time.deltaTime / 3);
		}

		if (d >= bottomPoint)
		{
		}
		else
		{
			rend.enabled = false;
		}
	}

	public virtual void Main()
	{
	}
}
