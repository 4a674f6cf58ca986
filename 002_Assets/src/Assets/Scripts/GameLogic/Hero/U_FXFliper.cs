/*
 * Inspector settings naming a transform to flip, its default facing, and whether a flip mirrors X
 * or rotates about Y or Z.
 */
using UnityEngine;

public class U_FXFliper : MonoBehaviour
{
	public enum FlipType
	{
		flipX,
		rotateY,
		rotateZ,
	}

    public Transform flipper;
    public bool isFacingRight;
	public FlipType type = FlipType.flipX;
}
