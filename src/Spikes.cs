/*
 * Damages the player by 1 every 0.05 s while they stand in the trigger. Entering sets the flag and
 * starts the damage loop, and leaving clears it and stops the loop. Ground spikes skip the damage
 * while the NoDamageOnSpike shop effect is active.
 */
using UnityEngine;
using System.Collections;

public class Spikes : GameMaster {

    bool playerInSpikes = false;

    public bool ground = false;

    /// <summary>
    /// The first check runs before any wait, so entering deals damage at once.
    /// </summary>
    IEnumerator CheckForPlayerIEnumerator()
    {
        if (playerInSpikes == true)
        {
            bool skipDamage = false;

            if (ground)
            {
                if (GetGameManager().IsShopObjectEffectActive(ObjectEffect.NoDamageOnSpike) == true)
                {
                    skipDamage = true;
                }
            }

            if (skipDamage == false)
            {
                GetActivePlayer().Damage(1);
            }
        }

        yield return new WaitForSeconds(0.05f);

        // Damage repeats every 0.05 s while inside; leaving stops the loop and entering starts a
        // new one.
        StartCoroutine(CheckForPlayerIEnumerator());
    }

    void OnTriggerEnter(Collider collider)
    {
        // Requires both the "player" tag and a Player component.
        if (collider.gameObject.tag == "player")
        {
            if (collider.GetComponent<Player>())
            {
                playerInSpikes = true;

                StartCoroutine(CheckForPlayerIEnumerator());
            }
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.tag == "player")
        {
            if (collider.GetComponent<Player>())
            {
                playerInSpikes = false;
                StopAllCoroutines();
            }
        }
    }
}
