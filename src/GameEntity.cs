/*
 * Base for damageable objects: holds health, a damage cooldown and colour flashing across a set of
 * renderers. Damage filters out dead entities, inactive games and hits during the cooldown, then
 * hands off to the DestroyEntity or DamageEntity hooks, which subclasses fill in. Health itself is
 * not changed here. InitialiseEntity must run before any colour change, since it builds the colour
 * lists indexed like renders.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameEntity : GameMaster {

	public int health;
	private bool isBeingDamaged;
	public float damageCoolDown;
	public Renderer[] renders;
	/// <summary>
	/// Parallel to renders: entry i holds the colour for renders[i].
	/// </summary>
	private List<Color> originalColor = new List<Color>();
	private List<Color> damageColor = new List<Color> ();
	private List<Color> protectedColor = new List<Color> ();
	private bool isDead;

	public void InitialiseEntity ()
	{
		for (int i = 0; i < renders.Length; i ++) {
			originalColor.Add (renders [i].material.color);
			damageColor.Add (GetGameManager ().GetDamagedColor ());
			protectedColor.Add (GetGameManager ().GetProtectedColor ());
		}
	}

	public void SetIsBeingDamaged ()
	{
		isBeingDamaged = true;
	}

	public void StopIsBeingDamaged ()
	{
		isBeingDamaged = false;
	}

	public bool IsBeingDamaged ()
	{
		return isBeingDamaged;
	}

	public void SetDead ()
	{
		isDead = true;
	}

	public bool IsDead ()
	{
		return isDead;
	}

	public virtual float GetDamageCoolDown ()
	{
		return damageCoolDown;
	}

	public void StartDamageCoolDown ()
	{
		StartCoroutine (DamagedCooldownIEnumerator ());
	}

	public void StartDeathFlashing ()
	{
		StartCoroutine (DamageIEnumerator ());
	}

	public void ShowProtectedFlashing ()
	{
		StartCoroutine (ProtectedIEnumerator ());
	}

	private IEnumerator ProtectedIEnumerator ()
	{
		ChangeColorProtected ();
		yield return new WaitForSeconds (0.2f);
		ChangeColorOriginal ();
	}

	private IEnumerator DamagedCooldownIEnumerator ()
	{
		StopCoroutine ("DamageIEnumerator");
		StartCoroutine ("DamageIEnumerator");
		isBeingDamaged = true;
		// isBeingDamaged stays true for the cooldown. This blocks further Damage calls and keeps
		// DamageIEnumerator looping.
		yield return new WaitForSeconds (GetDamageCoolDown ());
		isBeingDamaged = false;
	}

	private IEnumerator DamageIEnumerator ()
	{
		ChangeColorDamaged ();
		yield return new WaitForSeconds (0.2f);
		ChangeColorOriginal ();
		yield return new WaitForSeconds (0.2f);
		// One flash cycle takes 0.4 s and repeats while the entity is still in its damage
		// cooldown.
		if (IsBeingDamaged ()) {
			StartCoroutine ("DamageIEnumerator");
		}
	}

	public virtual void ChangeColorOriginal ()
	{
	
			ChangeColour (originalColor);
	}

	public virtual void ChangeColorProtected ()
	{
		
		ChangeColour (protectedColor);
	}


	public virtual void ChangeColorDamaged ()
	{
		
		ChangeColour (damageColor);
	}

	public virtual void ChangeColour (List<Color> color)
	{
	
		for (int i = 0; i < renders.Length; i ++) {
			renders [i].material.color = color [i];
			// Keeps each renderer's original alpha. For example, a damage colour with alpha 1 on a
			// renderer at alpha 0.5 ends at alpha 0.5.
			renders [i].material.color = new Color (color [i].r, color [i].g, color [i].b, originalColor [i].a);
		}
	}

	public virtual void Damage (int damage)
	{
		if (IsDead ()) {
			return;
		}

		if (!GetGameManager ().IsGameActive ()) {
			return;
		}

		if (IsBeingDamaged ()) {
			return;
		}

		// With health 3, a hit of 1 goes to DamageEntity; with health 1, the same hit goes to
		// DestroyEntity.
		if (GetHealth () - damage <= 0) {
			DestroyEntity ();
		} else {
			DamageEntity (damage);
		}
	}

	public virtual void DestroyEntity ()
	{
		
	}

	public virtual void DamageEntity (int damage)
	{
		
	}

	public int GetHealth ()
	{
		return health;
	}

	public void SetHealth (int newHealth)
	{
		health = newHealth;
		// HealthUpdated is the subclass hook for reacting to the new value.
		HealthUpdated ();
	}

	public virtual void AddHealth (int amount)
	{
		
	}

	public virtual void HealthUpdated ()
	{
		
	}
}
