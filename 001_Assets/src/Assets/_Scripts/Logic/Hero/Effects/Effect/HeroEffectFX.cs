/*
 * Declares no members; it only gives a component type that can be attached to objects and looked
 * up on them.
 */
using UnityEngine;

public class HeroEffectFX : MonoBehaviour
{
}
