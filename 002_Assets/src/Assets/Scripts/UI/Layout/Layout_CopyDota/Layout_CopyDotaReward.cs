/*
 * Reward panel layout: star and victory sprites, level, experience and coin labels, hero and item
 * phalanxes, navigation buttons and a countdown label.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_CopyDotaReward : Layout_Panel
{
	public UISprite[] imgStars;
	public UISprite imgVictory;

	public UILabel txtLv;
	public UILabel txtExp;
	public UILabel txtCoin;
	public Phalanx phalanxHero;
	public Phalanx phalanxItem;
	
	public UIButton btnAgain;
	public UIButton btnNext;
	public UIButton btnData;
	public UIButton btnExpeditionNext;
	public UILabel countDown;
    public GameObject goLight;
    public List<GameObject> goParent;
    public float showInterval;

    /// <summary>
    /// Defaults to 0.2, while showInterval has no initializer and stays 0 unless set in the
    /// inspector.
    /// </summary>
    public float starShowInterval = 0.2f;
}
