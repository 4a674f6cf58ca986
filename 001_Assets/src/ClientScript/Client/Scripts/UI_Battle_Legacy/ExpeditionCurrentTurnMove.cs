/*
 * Makes a marker bob up and down. Each frame, Update shifts the local position by the layout's
 * move speed, upward for the first 0.3 s and downward for the next 0.3 s. It then snaps back to
 * the InitPosition that ExpeditionPanel sets when it reparents the marker.
 */
using UnityEngine;

public class ExpeditionCurrentTurnMove : MonoBehaviour 
{
    private Layout_ExpeditionCurrentTurnMove _mLayout;
	
	private Layout_ExpeditionCurrentTurnMove _layout
	{
		get
		{
			if ( _mLayout == null )
			{
				_mLayout = GetComponent< Layout_ExpeditionCurrentTurnMove >();
			}
			return _mLayout;
		}
	}
	private Transform m_Transform;
	private Vector3 m_Vec3InitPosition;
	public Vector3 m_Vec3MoveSpeed
	{
		get
		{
			return _layout.m_Vec3MoveSpeed;
		}
	}

	public Vector3 m_VecOffset
	{
		get
		{
			return _layout.m_VecOffset;
		}
	}

	public Vector3 InitPosition
	{
		set
		{
			m_Vec3InitPosition = value;
		}
	}

	private float m_fUpdateTime;

	void Awake()
	{
       _layout.m_VecOffset = new Vector3(0,-40,0);
	   transform.localPosition = new Vector3(0,50,0);
	   m_Transform = transform;
	   m_fUpdateTime = 0.0f;
	   // The step is applied once per frame: at 60 fps, about 18 frames of 0.5 lift the marker
	   // roughly 9 units before it starts coming back down.
	   _layout.m_Vec3MoveSpeed = new Vector3(0,0.5f,0);
	}
	
	void Update()
	{
        m_fUpdateTime += Time.deltaTime;
		if( m_fUpdateTime < 0.3f) 
		{
		   m_Transform.localPosition = transform.localPosition + m_Vec3MoveSpeed;
		}
		else if(m_fUpdateTime < 0.6f )
		{
		   m_Transform.localPosition = transform.localPosition - m_Vec3MoveSpeed;
		}
		else
		{
            m_fUpdateTime = 0.0f;
			m_Transform.localPosition = m_Vec3InitPosition;
		}
	}
}
