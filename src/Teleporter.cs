/*
 * A BarrelDropOffPoint linked to one other Teleporter, or null when unassigned.
 */
using UnityEngine;

public class Teleporter : BarrelDropOffPoint {

    public Teleporter attachedTeleporter = null;

    public Teleporter GetAttachedTeleporter()
    {
        return attachedTeleporter;
    }
}
