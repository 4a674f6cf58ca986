/*
 * MonoBehaviour holding card display widgets: a background texture, name, function, left-time,
 * use-forever, diamond and button labels, diamond and time objects, four buttons, and an
 * AsynPhalanx.
 */
using UnityEngine;

public class Layout_FlashCardPanel : MonoBehaviour {

    public UITexture imgBg;
    public UILabel txtFlashCardName;
    public UILabel txtFlashCardFunc;
    public UILabel txtLeftTime;
    public UILabel txtUseForever;
    public UILabel txtDiamondNum;
    public UILabel txtBtnGetFC;
    public GameObject objDiamond;
    public GameObject objTime;
    public UIButton btnGetFlashCard;    
    public UIButton btnPray;
    public UIButton btnHelp;
    public UIButton btnShow;

    public AsynPhalanx phalanx;


}
