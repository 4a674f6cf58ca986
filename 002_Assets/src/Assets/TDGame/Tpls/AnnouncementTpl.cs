/*
 * Unity asset of announcement entries with picture name and placement, a type that decides how
 * effect is read, a show flag, and begin and end times kept as strings.
 */
using UnityEngine;

/// <summary>
/// 公告的tpl文件
/// </summary>
public class AnnouncementTpl : ScriptableObject {
    public AnnouncementTplItem[] tpls;
}

[System.Serializable] 
public class AnnouncementTplItem
{
    public int id;                      //公告id
    public string pic_id;                 //图片名字
    public int pic_position;            //图片位置（0--左边，1--中间，2--右边）
    public AnnouncementType type;                      //类型（0--只有图片，1--要点击的公告页面，2--要跳转到公告对应的页面）
    public string effect;                   //公告的效果，根据type来具体的解析
    public int isOpen;                  //是否要显示（0--不显示，1--显示）
    public string begintime;            //开始时间
    public string endtime;              //结束时间
}
