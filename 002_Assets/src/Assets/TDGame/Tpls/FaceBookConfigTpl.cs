/*
 * Unity asset of share settings by type: wake-up links for web, Android and iOS, plus a picture
 * address and share text.
 */
using UnityEngine;

public class FaceBookConfigTpl : ScriptableObject{
    public FaceBookConfigTplItem[] tpls;
}

[System.Serializable]
public class FaceBookConfigTplItem
{
    public int type;
    public string webLink;      //唤醒web网址
    public string andriodLink;  //唤醒Android网址
    public string iosLink;      //唤醒ios网址
    public string picUrl;       //分享的图片网址
    public string des;          //分享的文本网址
}
