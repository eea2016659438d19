/*
 * Moves a cutscene actor along fixed directions at 5 units per second. Each Move method sets one
 * direction flag and clears the others, and Update applies it every frame until StopMovement.
 * IsUnFrozen reports whether the actor may act.
 */
using UnityEngine;

public class CutsceneEntity : GameMaster 
{
	public string entityName;
	public Animator animator;

	private bool left;
	private bool right;
	private bool up;

	private bool unfrozen;
	public bool freezeOnStart = true;
	
	protected static Vector3 leftDirection = new Vector3(1,0,0);
	protected static Vector3 rightDirection = new Vector3(-1,0,0);
	protected static Vector3 upDirection = new Vector3(0,1,0);

	public void UnFreeze()
	{
		unfrozen = true;
	}

	/// <summary>
	/// True unless freezeOnStart is set and UnFreeze has not been called.
	/// </summary>
	public bool IsUnFrozen()
	{
		
		if (freezeOnStart)
		{
			if (unfrozen)
			{
				return true;
			}
			
			return false;
		}
		else
		{
			return true;
		}
	}

	public void StopMovement()
	{
		up = false;
		left = false;
		right = false;
	}

	public void MoveUp()
	{
		up = true;
		left = false;
		right = false;
	}

	public void MoveLeft()
	{
		// Turns the actor to face its travel direction.
		transform.forward = leftDirection;
		left = true;
		right = false;
		up = false;
	}

	public void MoveRight()
	{
		transform.forward = rightDirection;
		left = false;
		right = true;
		up = false;
	}


	void Update()
	{
		if (left){
			// MoveTowards caps each step at 5 * deltaTime, so at 60 frames per second the actor
			// moves about 0.083 units per frame.
			transform.position = Vector3.MoveTowards(transform.position, transform.position + leftDirection, 5f * Time.deltaTime);
		}

		if (right){
			transform.position = Vector3.MoveTowards(transform.position, transform.position + rightDirection, 5f * Time.deltaTime);
		}

		if (up){
			transform.position = Vector3.MoveTowards(transform.position, transform.position + upDirection, 5f * Time.deltaTime);
		}
	}
}
