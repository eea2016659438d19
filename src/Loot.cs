/*
 * Empty component that marks a prefab as loot that LootManager can return.
 */
using UnityEngine;

public class Loot : MonoBehaviour {

    void Start()
    {
    }
}
