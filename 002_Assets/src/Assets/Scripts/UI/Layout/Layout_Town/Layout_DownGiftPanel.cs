/*
 * Download gift panel layout: close and download buttons, message label, progress bar with its
 * text, and closed and open gold box sprites.
 */
using UnityEngine;

public class Layout_DownGiftPanel : Layout_Panel
{
    public UIButton _btnClose;
    public UIButton _btnDownload;

    public UILabel message;
    public UIProgressBar progressBar;
    public UILabel txtProcess;
    public UISprite _goldBoxClose;
    public UISprite _goldBoxOpen;
}
