/*
 * Slides a door between its starting position and a point 2.98 units away in a configured
 * direction, moving toward one or the other each frame depending on unlocked. Opening with a key
 * uses up the player's key.
 */
using UnityEngine;

public class Door : GameMaster
{
	private void Awake()
	{
		originalPosition = transform.position;
		targetPosition = originalPosition;
		if (doorDirection == DoorDirection.Downwards)
		{
			targetPosition += new Vector3(0f, -2.98f, 0f);
			return;
		}
		if (doorDirection == DoorDirection.Upwards)
		{
			targetPosition += new Vector3(0f, 2.98f, 0f);
			return;
		}
		if (doorDirection == DoorDirection.Left)
		{
			// Left moves the open position toward +x and Right toward -x.
			targetPosition += new Vector3(2.98f, 0f, 0f);
			return;
		}
		if (doorDirection == DoorDirection.Right)
		{
			targetPosition += new Vector3(-2.98f, 0f, 0f);
		}
	}

	public void OpenDoorWithKey()
	{
		if (CanOpenDoorWithKey())
		{
			// The key is cleared before unlocking, so one key opens one door.
			GetLevelManager().SetKey(false);
			UnlockThisDoor();
		}
	}

	public bool CanOpenDoorWithKey()
	{
		return keyLocked && GetLevelManager().DoesPlayerHaveKey();
	}

	public void UnlockThisDoor()
	{
		GetSoundManager().PlaySound(GetComponent<AudioSource>(), openDoor, SoundVolume.Loud);
		unlocked = true;
	}

	public void LockThisDoor()
	{
		GetSoundManager().PlaySound(GetComponent<AudioSource>(), openDoor, SoundVolume.Loud);
		unlocked = false;
	}

	private void Update()
	{
		if (unlocked)
		{
			// At 5 units per second the full 2.98-unit travel takes about 0.6 seconds, and
			// reversing mid-way moves from the current position.
			transform.position = Vector3.MoveTowards(transform.position, targetPosition, 5f * Time.deltaTime);
		}
		if (!unlocked)
		{
			transform.position = Vector3.MoveTowards(transform.position, originalPosition, 5f * Time.deltaTime);
		}
	}

	public DoorDirection doorDirection;

	public bool examinable = true;

	public bool examinableWhenUnlocked = true;

	public bool keyLocked;

	private Vector3 targetPosition;

	private Vector3 originalPosition;

	public bool unlocked;

	public AudioClip[] openDoor;
}
