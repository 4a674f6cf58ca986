/*
 * Social invite list cell that caches its layout and exposes its name label, its index and the
 * SocialProxy looked up from the facade on each access. The click listener on its own GameObject
 * is attached in OnEnable and detached in OnDisable.
 */
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;
using JsonFx.Json;
using Thinksquirrel.TInput;
using NetProtocol;



public class SocialInviteItem : MonoBehaviour
{
	private Layout_SocialInviteItem _mLayout;
	private Layout_SocialInviteItem _layout
	{
		get 
		{
			if(_mLayout  == null)
			{
				_mLayout = GetComponent<Layout_SocialInviteItem>();
			}
			return _mLayout;
		}
	}
	public UILabel name
	{
		get{
			return _layout.name;
		}
	}
    /// <summary>
    /// Holds a user id string for this cell.
    /// </summary>
    string faceBookUserId;

    private int             _index;
    public int index
    {
        get
        {
            return _index;
        }
    }
	public SocialProxy proxy
	{
		get{
			return (PureMVC.Patterns.Facade.Instance.RetrieveProxy(SocialProxy.NAME)) as SocialProxy;
		}
	}

    public void UpdateSocialInviteItem(GetFriendMsgDown playerInfo, int index)
    {
     
   
    }
 
	/// <summary>
	/// Pairing subscribe and unsubscribe with enable and disable keeps one handler per active
	/// period when the object is reused.
	/// </summary>
	void OnEnable()
	{
		Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnInviteBtnClick;
	}
	
	void OnDisable()
	{
		Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnInviteBtnClick;
		
	}
	private void _OnInviteBtnClick(GameObject go)
	{
	}
}
