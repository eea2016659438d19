/*
 * Gives the thief a stealth mode, toggled by the special action once the player has stood still
 * long enough. Entering plays a 1 s sneak, then turns rogue mode on and swaps to the level's rogue
 * material. Attacking or taking damage turns it off and restores the material saved in Awake. The
 * navigation button cancels a sneak in progress, and rogue mode fixes the speed.
 */
using UnityEngine;
using System.Collections;

public class Thief : PlayerCharacter
{
    Material defaultMaterial;

    public bool startSneak = false;

    public AudioClip[] stealth;

    void Awake()
    {
        // Saved so TurnOffRogueMode can restore it after the rogue material.
        defaultMaterial = characterRenderer.material;
    }

    /// <summary>
    /// Acts only after standing still past standStillTime: in rogue mode it exits, otherwise it
    /// starts a sneak unless one is already running. Returns whether anything happened.
    /// </summary>
    public override bool CharacterSpecialSpecific()
    {
        if (GetActivePlayer().stoodStill > standStillTime)
        {
            if (GetActivePlayer().IsInRogueMode() == true)
            {
                TurnOffRogueMode();

                return true;
            }
            else
            {
                if (startSneak == false)
                {
                    // Started by name so CharacterNavigationButton can stop it with
                    // StopCoroutine("StartSneak").
                    StartCoroutine("StartSneak");

                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        else
        {
            return false;
        }
    }

    public override void CharacterSpecificAttack()
    {
        TurnOffRogueMode();
    }

    /// <summary>
    /// The weapon shows for the whole 1 s and the sound plays at 0.2 s. Rogue mode begins only if
    /// the sneak isn't cancelled first.
    /// </summary>
    IEnumerator StartSneak()
    {
        GetActivePlayer().GetActiveAnimator().SetBool("StartSneak", true);

        ShowWeapon(true);

        startSneak = true;

        yield return new WaitForSeconds(0.2f);

        GetSoundManager().PlaySound(GetActivePlayer().GetComponent<AudioSource>(), stealth, SoundVolume.Loud);

        yield return new WaitForSeconds(0.8f);

        ShowWeapon(false);

        startSneak = false;

        GetActivePlayer().GetActiveAnimator().SetBool("StartSneak", false);

        TurnOnRogueMode();
    }

    public override void CharacterNavigationButton(bool state)
    {
        if (startSneak == true)
        {
            startSneak = false;

            ShowWeapon(false);

            GetActivePlayer().GetActiveAnimator().SetBool("StartSneak", false);

            StopCoroutine("StartSneak");
        }
    }

    public override void CharacterSpecificDamage()
    {
        TurnOffRogueMode();
    }

    /// <summary>
    /// Guarded on the current mode, so a repeat call does nothing; each change rechecks the
    /// player's surroundings.
    /// </summary>
    public void TurnOnRogueMode()
    {
        if (GetActivePlayer().IsInRogueMode() == false)
        {
            GetGameManager().PlayerPerformedAction("Stealth");

            GetActivePlayer().GetActiveAnimator().SetBool("RogueMode", true);

            GetActivePlayer().SetRogueMode(true);

            characterRenderer.material = GetLevelManager().rogueModeMaterial;

            ShowWeapon(true);

            GetActivePlayer().CheckAroundThePlayer();
        }
    }

    public void TurnOffRogueMode()
    {
        if (GetActivePlayer().IsInRogueMode() == true)
        {
            startSneak = false;

            GetActivePlayer().GetActiveAnimator().SetBool("RogueMode", false);

            GetActivePlayer().SetRogueMode(false);

            characterRenderer.material = defaultMaterial;

            ShowWeapon(false);

            GetActivePlayer().CheckAroundThePlayer();
        }
    }

    /// <summary>
    /// Uses the same conditions as CharacterSpecialSpecific, labelling the button "Normal" to leave
    /// rogue mode or "Sneak" to enter it.
    /// </summary>
    public override bool ShouldShowSpecialButtonCharacterSpecific(Transform interactiveObject)
    {
        if (GetActivePlayer().stoodStill > standStillTime)
        {
            if (GetActivePlayer().IsInRogueMode() == true)
            {
                SetSpecialText("Normal");

                return true;
            }
            else
            {
                if (startSneak == false)
                {
                    SetSpecialText("Sneak");

                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Rogue mode gives a flat 4; otherwise speed is 2.5 plus half of GetSpeed, e.g. 3 gives 4.0.
    /// </summary>
    public override float ModifySpeed()
    {
        if (GetActivePlayer() != null)
        {
            if (GetActivePlayer().IsInRogueMode() == true)
            {
                return 4.0f;
            }
        }

        float newSpeed = 2.5f;

        newSpeed += GetSpeed() / 2.0f;

        return newSpeed;
    }
}
