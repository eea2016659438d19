/*
 * Declares a UI panel that adds nothing to UIMaster.
 */
using UnityEngine;

public class CominUpUI : UIMaster {

}
