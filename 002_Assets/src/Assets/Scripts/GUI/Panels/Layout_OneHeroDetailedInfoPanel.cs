/*
 * Layout_Panel subclass holding three labels: heroIntroduce, heroPropertise and heroPropertyTitle.
 */
using UnityEngine;

public class Layout_OneHeroDetailedInfoPanel : Layout_Panel
{
    public UILabel heroIntroduce;
    public UILabel heroPropertise;
    public UILabel heroPropertyTitle;
}
