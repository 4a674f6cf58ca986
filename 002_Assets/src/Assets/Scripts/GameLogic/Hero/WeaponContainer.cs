/*
 * Attaches one weapon object at a time under a container transform and destroys whichever weapon
 * it held before.
 */
using UnityEngine;

public class WeaponContainer : MonoBehaviour {
	public enum WeaponType
	{
		Bow,
		Gun,
		Other,
	}
	
	public WeaponType weaponType = WeaponType.Other;
	public bool atRight = false;
	public Transform container;
	
	private GameObject _weapon;
	
	/// <summary>
	/// Falls back to this object's own transform when no container is assigned in the inspector.
	/// </summary>
	void Awake() {
		if (container == null) {
			container = this.transform;
		}
	}
	
	public void SwapWeapon(GameObject weapon) {
		// The container owns its weapon: the previous one is destroyed, not returned, so callers
		// must not keep using it. A null argument just clears the slot. Unity carries out Destroy
		// at the end of the frame.
		if (_weapon != null) {
			GameObject.Destroy(_weapon);
		}
		
		_weapon = weapon;
		
		if (_weapon != null) {
			
			_weapon.transform.parent = container;
			// With atRight true the weapon sits at (0, 0, -0.002), otherwise at (0, 0, 0.002); its
			// scale is always set to one.
			_weapon.transform.localPosition = (atRight ? Vector3.back : Vector3.forward) * 0.002f;
			_weapon.transform.localRotation = Quaternion.identity;
			_weapon.transform.localScale = Vector3.one;
		}
	}
}
