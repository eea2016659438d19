/*
 * Declares no members; it is a BarrelDropOffPoint under its own type.
 */
using UnityEngine;

public class SummonCircle : BarrelDropOffPoint
{

}
