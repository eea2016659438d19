/*
 * Trigger zone where a player can set down or pick up a barrel. Entering the trigger makes this
 * the player's activeBarrelDropOffPoint; leaving clears it only if it still points here.
 * DroppedOffBarrel and PickedUpBarrel keep the barrel and this point linked in both directions and
 * call virtual hooks that subclasses override. They also turn the box collider off while a barrel
 * sits here. Awake records which sibling components exist so the type queries can answer without
 * lookups.
 */
using UnityEngine;

public class BarrelDropOffPoint : GameMaster
{
	public Barrel attachedBarrel;

	private bool teleporter;
	private bool barrelExploder;
	private bool button;

	BoxCollider boxCollider;

	void Awake()
	{
		if (GetComponent<Teleporter>() != null)
		{
			teleporter = true;
		}

		if (GetComponent<BarrelExploder>() != null)
		{
			barrelExploder = true;
		}
		
		if (GetComponent<GameButton>() != null)
		{
			button = true;
		}

		if (GetComponent<BoxCollider>() != null)
		{
			boxCollider = GetComponent<BoxCollider>();
		}

		// Subclasses extend Awake through this hook rather than redefining Awake.
		AwakeSpecific();
	}

	public virtual void AwakeSpecific()
	{

	}

	public Barrel GetAttachedBarrel()
	{
		return attachedBarrel;
	}

	public bool IsTeleporter()
	{
		return teleporter;
	}

	public bool IsBarrelExploder()
	{
		return barrelExploder;
	}

	
	public bool IsButton()
	{
		return button;
	}

	public void PickedUpBarrel(Barrel barrel)
	{
		barrel.attachedBarrelDropOffPoint = null;
		attachedBarrel = null;
		PickedUpBarrelSpecific(barrel);
		// Needs a BoxCollider on this object; without one, boxCollider stays null and this line
		// throws.
		boxCollider.enabled = true;
	}
	
	public virtual void PickedUpBarrelSpecific(Barrel barrel)
	{}
	
	public void EnableBoxCollider()
	{
		boxCollider.enabled = true;
	}

	public void DroppedOffBarrel(Barrel newAttachedBarrel)
	{
		newAttachedBarrel.attachedBarrelDropOffPoint = this;
		attachedBarrel = newAttachedBarrel;
		DroppedOffBarrelSpecific(newAttachedBarrel);
		boxCollider.enabled = false;
	}

	public virtual void DroppedOffBarrelSpecific(Barrel newAttachedBarrel)
	{}

	void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.tag == "player")
		{
			Player player = collider.GetComponent<Player>();
			if (player != null)
			{
				player.activeBarrelDropOffPoint = this;
			}
		}
	}

	void OnTriggerExit(Collider collider)
	{
		if (collider.gameObject.tag == "player")
		{
			Player player = collider.GetComponent<Player>();
			if (player != null && player.activeBarrelDropOffPoint == this)
			{
				player.activeBarrelDropOffPoint = null;
			}
		}
	}
}
