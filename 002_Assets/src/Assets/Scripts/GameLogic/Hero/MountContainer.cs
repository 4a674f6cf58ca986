/*
 * Mounts one hero object at a time under this transform and puts it back under its previous parent
 * when another hero, or null, replaces it. The parent and scale saved on mount are restored on
 * release.
 */
using UnityEngine;

public class MountContainer : MonoBehaviour {
	
	public bool atRight = false;
	
	private Transform _homeParent;
	private GameObject _hero;
	private Vector3 _homeScale = Vector3.zero;
	
	/// <summary>
	/// Releases the held hero before taking the new one, so a null argument only puts the current
	/// hero back. resetScale affects only the incoming hero, and its original scale is saved first
	/// so release restores it.
	/// </summary>
	public void SwapHero(GameObject hero, bool resetScale) {
		if (_hero != null) {
			_hero.transform.parent = _homeParent;
			// The released hero does not get its old local position back; it sits at a small z
			// offset under its home parent, for example (0, 0, -0.001) when atRight is true and
			// (0, 0, 0.001) otherwise.
			_hero.transform.localPosition = (atRight ? Vector3.back : Vector3.forward) * 0.001f;
			_hero.transform.localRotation = Quaternion.identity;
			_hero.transform.localScale = _homeScale;
			
			_homeParent = null;
		}
		
		_hero = hero;
		if (hero != null) {
			// Parent and scale are read before reparenting; reading them afterwards would record
			// this container and a possibly reset scale. Remounting the hero already held still
			// works, because the release above first returns it home.
			_homeParent = hero.transform.parent;
			_homeScale = hero.transform.localScale;
			
			hero.transform.parent = transform;
			hero.transform.localPosition = (atRight ? Vector3.back : Vector3.forward) * 0.001f;
			hero.transform.localRotation = Quaternion.identity;
			
			if (resetScale) {
				hero.transform.localScale = Vector3.one;
			}
		}
	}
}
