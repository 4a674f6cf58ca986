/*
 * Holds invite-all, send and search buttons, a search input and label, and the list Phalanx ph.
 */
using UnityEngine;

public class Layout_SocialInvitePanel : MonoBehaviour
{
	public UIButton btnInviteAll;
	public UIButton btnSend;
	public UIButton btnSearch;
	public UIInput iptSearch;
	public UILabel txtSearch;
	public Phalanx ph;
}
