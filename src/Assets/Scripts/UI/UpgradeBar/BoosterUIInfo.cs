/*
 * Flags a booster entry that ScrollPanelCtrl toggles with clash mode.
 */
using UnityEngine;

public class BoosterUIInfo : MonoBehaviour 
{
	public bool isClashModeBooster;
}
