/*
 * Adds maxTimes and an isEnabledWithSummoned flag, false by default, to the action-target
 * settings.
 */
using UnityEngine;

public class Layout_TimesTarget : Layout_ActionTarget {

	public int maxTimes;
	
	public bool isEnabledWithSummoned = false;
}
