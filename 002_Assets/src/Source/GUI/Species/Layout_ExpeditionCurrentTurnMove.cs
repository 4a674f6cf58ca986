/*
 * MonoBehaviour holding two Vector3 values, m_Vec3MoveSpeed and m_VecOffset, set in the Inspector.
 */
using UnityEngine;

public class Layout_ExpeditionCurrentTurnMove : MonoBehaviour
{
    public Vector3 m_Vec3MoveSpeed;
    public Vector3 m_VecOffset;
}
