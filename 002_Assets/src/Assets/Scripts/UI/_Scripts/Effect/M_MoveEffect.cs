/*
 * Base class of the M_ move effects; its explicit constructor is empty.
 */
using UnityEngine;

public class M_MoveEffect : MonoBehaviour
{
	public M_MoveEffect ()
	{
	}
}
