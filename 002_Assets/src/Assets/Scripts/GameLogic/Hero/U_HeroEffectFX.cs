/*
 * Holds one particle system reference for a hero effect.
 */
using UnityEngine;

public class U_HeroEffectFX : MonoBehaviour
{
	public ParticleSystem		 bigFlame;
}
