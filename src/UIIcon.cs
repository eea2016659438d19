/*
 * Holds an inspector-assigned array of renderers and adds no behaviour.
 */
using UnityEngine;

public class UIIcon : GameMaster {

	public Renderer[] renderers;
}
