/*
 * Holds serialized hit-effect settings shared by the many subclasses that extend this component.
 */
using UnityEngine;

public class Layout_HitEffect : MonoBehaviour {
	
	public GameObject unitHitFX;
	
	public EffectPos hitFxPos;

	public int delay;
}
