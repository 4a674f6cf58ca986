/*
 * Holds two info labels, one Phalanx for the player's rewards and an array of reward Phalanx lists
 * sized five by default.
 */
using UnityEngine;

public class Layout_PVPRewardItem : MonoBehaviour
{
	public UILabel txtPVPRewardInfo1;
	
	public UILabel txtPVPRewardInfo2;
	
	public Phalanx myRewardList;
	
	public Phalanx[] AllRewardList = new Phalanx[5];
}
