/*
 * Layout_Panel subclass holding a single AsynPhalanx assigned in the Inspector.
 */
using UnityEngine;
using Logic;

public class Layout_SelectHeroPanel : Layout_Panel
{
    public AsynPhalanx phalanx;
}
