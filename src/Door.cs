using UnityEngine;

public class Door : GameMaster
{
	/// <summary>
	/// Records the closed position and works out the open position 2.98 units away in the door's
	/// direction.
	/// </summary>
	private void Awake()
	{
		this.originalPosition = base.transform.position;
		this.targetPosition = this.originalPosition;
		if (this.doorDirection == DoorDirection.Downwards)
		{
			this.targetPosition += new Vector3(0f, -2.98f, 0f);
			return;
		}
		if (this.doorDirection == DoorDirection.Upwards)
		{
			this.targetPosition += new Vector3(0f, 2.98f, 0f);
			return;
		}
		if (this.doorDirection == DoorDirection.Left)
		{
			// Left moves toward positive x and Right toward negative x.
			this.targetPosition += new Vector3(2.98f, 0f, 0f);
			return;
		}
		if (this.doorDirection == DoorDirection.Right)
		{
			this.targetPosition += new Vector3(-2.98f, 0f, 0f);
		}
	}

	public void OpenDoorWithKey()
	{
		if (this.CanOpenDoorWithKey())
		{
			this.GetLevelManager().SetKey(false);
			this.UnlockThisDoor();
		}
	}

	public bool CanOpenDoorWithKey()
	{
		return this.keyLocked && this.GetLevelManager().DoesPlayerHaveKey();
	}

	public void UnlockThisDoor()
	{
		this.GetSoundManager().PlaySound(base.GetComponent<AudioSource>(), this.openDoor, SoundVolume.Loud);
		this.unlocked = true;
	}

	public void LockThisDoor()
	{
		this.GetSoundManager().PlaySound(base.GetComponent<AudioSource>(), this.openDoor, SoundVolume.Loud);
		this.unlocked = false;
	}

	/// <summary>
	/// Every frame the door slides at 5 units per second toward the open or closed position, so
	/// changing unlocked mid-move reverses it smoothly.
	/// </summary>
	private void Update()
	{
		if (this.unlocked)
		{
			base.transform.position = Vector3.MoveTowards(base.transform.position, this.targetPosition, 5f * Time.deltaTime);
		}
		if (!this.unlocked)
		{
			base.transform.position = Vector3.MoveTowards(base.transform.position, this.originalPosition, 5f * Time.deltaTime);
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
