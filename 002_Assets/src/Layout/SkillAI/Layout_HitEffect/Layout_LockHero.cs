/*
 * Declares the same four fields as Layout_Lock, as a separate hit-effect subclass.
 */
using UnityEngine;

public class Layout_LockHero : Layout_HitEffect {

	public EffectPos fxPos;

	public GameObject fx;

	public int baseLifeTime;

	public int deltaByLv;
}
