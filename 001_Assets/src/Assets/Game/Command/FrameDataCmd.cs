/*
 * Applies one frame of battle display updates. The notification body is an FData whose items are
 * walked in list order, and each item is routed by its type tag to a handler that changes the
 * view. Handlers resolve logical Hero objects to DHero views, and effect ids to DFX objects,
 * through DisplayManager. They spawn and recycle GameObjects through Pool and forward a few cases
 * as notifications. A lookup only finds what an earlier item or frame registered, so a birth item
 * must come before any item that refers to the same hero or effect id; most handlers quietly skip
 * when the lookup returns null.
 */
using UnityEngine;
using Basic;
using Basic.Managers;
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class FrameDataCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        // The body must be an FData; any other body makes fData null and the loop below throws.
        FData fData = notification.Body as FData;
        foreach (FDataItem item in fData.data)
        {
            // Each item's type tag must match its runtime class, because the as casts yield null
            // on a mismatch and the handler then receives null; tags without a case are ignored.
            switch (item.type)
            {
                case FDataItem.Type.FAnimation:
                    _FAnimation(item as FAnimation);            //常规动作
                    break;
                case FDataItem.Type.FAnimationActive:
                    _FAnimationActive(item as FAnimationActive);        //动作暂停
                    break;
                case FDataItem.Type.FAnimationColor:
                    _FAnimationColor(item as FAnimationColor);      //颜色变化
                    break;
                case FDataItem.Type.FAnimationHSV:
                    _FAnimationHSV(item as FAnimationHSV);
                    break;
                case FDataItem.Type.FAnimationTimeScale:
                    _FAnimationTimeScale(item as FAnimationTimeScale);
                    break;
                case FDataItem.Type.FBirth:
                    _FBirth(item as FBirth);        //人物上场
                    break;
                case FDataItem.Type.FBurial:
                    _FBurial(item as FBurial);      //人物退场
                    break;
                case FDataItem.Type.FDie:
                    _FDie(item as FDie);            //人物死亡
                    break;
                case FDataItem.Type.FFloating:
                    _FFloating(item as FFloating);      //设置悬浮
                    break;
                case FDataItem.Type.FFloatText:
                    _FFloatText(item as FFloatText);    //飘字
                    break;
                case FDataItem.Type.FFXBirth:
                    _FFXBirth(item as FFXBirth);       //非位移特效出生
                    break;
                case FDataItem.Type.FFXDie:
                    _FFXDie(item as FFXDie);        //特效死亡
                    break;
                case FDataItem.Type.FFXOccor:
                    _FFXOccor(item as FFXOccor);           //特效起作用
                    break;
                case FDataItem.Type.FMFXBirth:
                    _FMFXBirth(item as FMFXBirth);      //位移特效出生
                    break;
                case FDataItem.Type.FMFXMotion:
                    _FMFXMotion(item as FMFXMotion);    //位移特效开始运动
                    break;
                case FDataItem.Type.FPosition:
                    _FPosition(item as FPosition);      //设置人物位置
                    break;
                case FDataItem.Type.FScale:
                    _FScale(item as FScale);          //设置人物缩放
                    break;
                case FDataItem.Type.FSFX:
                    _FSFX(item as FSFX);            //音效
                    break;
                case FDataItem.Type.FTurnFace:
                    _FTurnFace(item as FTurnFace);      //人物翻转
                    break;
                case FDataItem.Type.FMorph:                 //形态变化
                    _FMorph(item as FMorph);
                    break;
                case FDataItem.Type.FCombo:                 //连击
                    _FCombo(item as FCombo);
                    break;
                case FDataItem.Type.FShake:                 //震动
                    _FShake(item as FShake);
                    break;
                case FDataItem.Type.FAnimationSkeleton:     //模型变身
                    _FAnimationSkeleton(item as FAnimationSkeleton);
                    break;
            }
        }
    }
    
    /// <summary>
    /// Looks up a registered effect by id and, if it carries a DEjection mover, starts its motion
    /// toward the hero in args[0]; unknown ids and effects without DEjection are ignored, and a
    /// non-Hero args[0] is passed on as null.
    /// </summary>
    private void _FMFXMotion(FMFXMotion fMFXMotion)
    {
        DFX dFX = DisplayManager.instance.GetFX(fMFXMotion.id);
        if (dFX != null)
        {
            DEjection mover = dFX.GetComponent<DEjection>();
            if (mover != null)
            {
                mover.Motion(fMFXMotion.args[0] as Hero);
            }
        }
    }

    private void _FShake(FShake fShake)
    {
        DotaMediator dotaMediator = Facade.RetrieveMediator(DotaMediator.NAME) as DotaMediator;
    }

    private void _FCombo(FCombo fCombo)
    {
        DotaMediator dotaMediator = Facade.RetrieveMediator(DotaMediator.NAME) as DotaMediator;
    }

    /// <summary>
    /// Summoned heroes are torn down here at once, while every other death is only forwarded as
    /// FIGHT_DROP with the logical hero as body.
    /// </summary>
    private void _FDie(FDie fDie)
    {
        if (fDie.isSummoned)
        {
            DHero hero = DisplayManager.instance.GetHero(fDie.hero);
            if (hero != null)
            {
                hero.SetAnimationActive(false);
                // Unregistering before recycling keeps later lookups for this hero from returning
                // an object that is already back in the pool.
                DisplayManager.instance.RemoveHero(hero);
                Pool.Recycle(hero.gameObject);
            }
        }
        else
        {
            SendNotification("FIGHT_DROP", fDie.hero);
        }
    }

    /// <summary>
    /// Toggles a Floating component on the hero's animation object: it is added only when missing
    /// and destroyed only when present, so repeating the same flag neither stacks components nor
    /// fails. Object.Destroy takes effect at the end of the current frame.
    /// </summary>
    private void _FFloating(FFloating fFloating)
    {
        DHero hero = DisplayManager.instance.GetHero(fFloating.hero);
        Floating mover = hero.mAnimation.GetComponent<Floating>();
        if (mover == null && fFloating.isFloating)
        {
            hero.mAnimation.gameObject.AddComponent<Floating>();
        }
        else if (mover != null && !fFloating.isFloating)
        {
            UnityEngine.Object.Destroy(mover);
        }
    }
    
    /// <summary>
    /// Spawns a moving effect at the item's position, registers it under its id, then picks the
    /// driving component by which M_ component the prefab carries; the first matching check wins.
    /// args is a list of boxed values whose layout depends on that kind, and each cast is an unbox,
    /// so a value of another boxed type (an int where a float is read, for example) throws
    /// InvalidCastException.
    /// </summary>
    private void _FMFXBirth(FMFXBirth fMFXBirth)
    {
        GameObject fx = null;
        // With no prefab nothing is spawned and the whole item is skipped.
        if (fMFXBirth.fx != null)
        {
            fx = Pool.Get(fMFXBirth.fx, fMFXBirth.position, Quaternion.identity);
        }
        if (fx != null)
        {
            DHero hero = DisplayManager.instance.GetHero(fMFXBirth.hero);
            DFX dfx = fx.AddComponent<DFX>();
            // The same hero is passed as second and third argument. The fourth, which _FFXBirth
            // fills from isDestroyWhenOrderOver, is fixed to true here, and the last is true only
            // while the hero's current action is its super action.
            dfx.Init(fMFXBirth.id, fMFXBirth.hero, fMFXBirth.hero,true,fMFXBirth.hero.mAction != null && fMFXBirth.hero.mAction.isSuperAction);
            DisplayManager.instance.AddFX(dfx);

            M_MoveEffect t_mfx = fx.GetComponent<M_MoveEffect>();
            if (t_mfx is M_BallisticProjectile)
            {
                // Adding the centre anchor's local offset moves the start to the caster's centre:
                // a spawn at (5,0,0) with the anchor at (0,1.2,0) starts at (5,1.2,0). The
                // delay-shower, eject-die-delay and generic branches do not apply this shift.
                fx.transform.localPosition += hero.centerAnchor.localPosition;
                DBallisticProjectile t_dbp = fx.AddComponent<DBallisticProjectile>();
                t_dbp.Init(fMFXBirth.heroAction);
                // Layout: args[0] and args[1] are Vector3, args[2] and args[3] are float.
                t_dbp.Shoot((Vector3)(fMFXBirth.args[0]), (Vector3)(fMFXBirth.args[1]), (float)(fMFXBirth.args[2]), (float)(fMFXBirth.args[3]));
            }
            else if (t_mfx is M_Chain)
            {
                fx.transform.localPosition += hero.centerAnchor.localPosition;
                DChain t_dc = fx.AddComponent<DChain>();
                t_dc.Init(fMFXBirth.heroAction);
                // Layout: List<Hero>, float, bool; the chain-home branch has no bool, and the
                // chain-repeat branch reads an int in its place.
                t_dc.Do((List<Hero>)(fMFXBirth.args[0]), (float)(fMFXBirth.args[1]),(bool)(fMFXBirth.args[2]));
            }
            else if (t_mfx is M_ChainHome)
            {
                fx.transform.localPosition += hero.centerAnchor.localPosition;
                DChainHome t_dch = fx.AddComponent<DChainHome>();
                t_dch.Init(fMFXBirth.heroAction);
                t_dch.Do((List<Hero>)(fMFXBirth.args[0]), (float)(fMFXBirth.args[1]));
            }
            else if (t_mfx is M_ChainRepeat)
            {
                fx.transform.localPosition += hero.centerAnchor.localPosition;
                DChainRepeat t_dcr = fx.AddComponent<DChainRepeat>();
                t_dcr.Init(fMFXBirth.heroAction);
                t_dcr.Do((List<Hero>)(fMFXBirth.args[0]), (float)(fMFXBirth.args[1]), (int)(fMFXBirth.args[2]));
            }
            else if (t_mfx is M_Liner)
            {
                DLiner t_dl = fx.AddComponent<DLiner>();
                t_dl.Init(fMFXBirth.heroAction);
                // A Vector3 in args[1] is a fixed target point, offset by the centre anchor while
                // the spawn stays put; otherwise args[1] is a float and args[2] a bool, and the
                // spawn itself is shifted.
                if (fMFXBirth.args[1] is Vector3)
                {
                    t_dl.MoveTo((Hero)(fMFXBirth.args[0]), ((Vector3)(fMFXBirth.args[1])) + hero.centerAnchor.localPosition, (float)(fMFXBirth.args[2]));
                }
                else
                {
                    fx.transform.localPosition += hero.centerAnchor.localPosition;
                    t_dl.MoveTo((Hero)(fMFXBirth.args[0]), (float)(fMFXBirth.args[1]), (bool)(fMFXBirth.args[2]));
                }
            }
            else if (t_mfx is M_DelayShower)
            {
                DDelayShower t_dds = fx.AddComponent<DDelayShower>();
                t_dds.Init(fMFXBirth.heroAction);
                t_dds.Do();
            }
            else if (t_mfx is M_Ejection)
            {
                fx.transform.localPosition += hero.centerAnchor.localPosition;
                DEjection t_de = fx.AddComponent<DEjection>();
                t_de.Init(fMFXBirth.heroAction);
                t_de.Do((Hero)(fMFXBirth.args[0]), (float)(fMFXBirth.args[1]));
            }
            else if (t_mfx is M_EjectDieDelay)
            {
                DEjectDieDelay t_dedd = fx.AddComponent<DEjectDieDelay>();
                t_dedd.Init(fMFXBirth.heroAction);
            }
            else if (fMFXBirth.args.Length > 0 && fMFXBirth.args[0] is Hero && (fMFXBirth.args[1] is EffectPos))
            {
                switch ((EffectPos)((fMFXBirth.args[1]).Int()))
                {
                    case EffectPos.top:
                        fx.transform.position += hero.topAnchor.localPosition;
                        break;
                    case EffectPos.center:
                        fx.transform.position += hero.centerAnchor.localPosition;
                        break;
                    case EffectPos.bottom:
                        break;
                    case EffectPos.top_p:
                        fx.transform.position += hero.topAnchor.localPosition;
                        fx.transform.parent = hero.gameObject.transform;
                        break;
                    case EffectPos.center_p:
                        fx.transform.position += hero.centerAnchor.localPosition;
                        fx.transform.parent = hero.gameObject.transform;
                        break;
                    case EffectPos.bottom_p:
                        fx.transform.parent = hero.gameObject.transform;
                        break;
                }
            }
            else
            {
                // Any other prefab gets the generic DMoveEffect driver.
                DMoveEffect mfx = fx.AddComponent<DMoveEffect>();
                mfx.Init(fMFXBirth.heroAction);
            }
        }
    }
    
    /// <summary>
    /// Triggers a registered effect's Occor; ids that no longer resolve are ignored.
    /// </summary>
    private void _FFXOccor(FFXOccor fFXOccor)
    {
        DFX dfx = DisplayManager.instance.GetFX(fFXOccor.id);
        if (dfx != null)
        {
            dfx.Occor();
        }
    }

    /// <summary>
    /// Each listed effect is unregistered from DisplayManager before its object goes back to the
    /// pool; ids that don't resolve are skipped.
    /// </summary>
    private void _FFXDie(FFXDie fFXDie)
    {
        for (int i = 0; i < fFXDie.ids.Length; ++i)
        {
            DFX dfx = DisplayManager.instance.GetFX(fFXDie.ids[i]);
            if (dfx != null)
            {
                DisplayManager.instance.RemoveFX(dfx);
                Pool.Recycle(dfx.gameObject);
            }
        }
    }

    /// <summary>
    /// Spawns a stationary effect, preferring the prefab reference over the name; with neither, or
    /// with a null from the pool, the item does nothing.
    /// </summary>
    private void _FFXBirth(FFXBirth fFXBirth)
    {
        GameObject fx = null;
        if (fFXBirth.fx != null)
        {
            fx = Pool.Get(fFXBirth.fx);
        }
        else if (!string.IsNullOrEmpty(fFXBirth.fxName))
        {
            fx = Pool.Get(fFXBirth.fxName);
        }
        if (fx != null)
        {
            DHero hero = DisplayManager.instance.GetHero(fFXBirth.hero);
            // Unlike _FMFXBirth, positions are set absolutely to the hero's top, center or bottom
            // point. Assigning transform.parent afterwards keeps that world position, so the _p
            // variants stay on the point and then follow the hero. An fxPos with no case leaves
            // the pooled position unchanged.
            switch (fFXBirth.fxPos)
			{
				case EffectPos.top: 
					fx.transform.position = hero.top;
					break;
				case EffectPos.center:
					fx.transform.position = hero.center;
					break;
				case EffectPos.bottom:
					fx.transform.position = hero.bottom;
					break;
				case EffectPos.top_p:
					fx.transform.position = hero.top;
					fx.transform.parent = hero.gameObject.transform;
					break;
				case EffectPos.center_p:
					fx.transform.position = hero.center;
					fx.transform.parent = hero.gameObject.transform;
					break;
				case EffectPos.bottom_p:
					fx.transform.position = hero.bottom;
					fx.transform.parent = hero.gameObject.transform;
					break;
			}
            DFX dfx = fx.AddComponent<DFX>();
            // The owner may differ from the hero the effect is placed on, and the last argument is
            // false here, unlike for moving effects.
            dfx.Init(fFXBirth.id, fFXBirth.hero, fFXBirth.owner,fFXBirth.isDestroyWhenOrderOver,false);
            DisplayManager.instance.AddFX(dfx);
        }
    }

    /// <summary>
    /// Three forms: a string shown as is when notOT is set, a string passed through OTManager.Get
    /// with forOT otherwise, and, when content is null, the number intContent with the isMagic
    /// flag.
    /// </summary>
    private void _FFloatText(FFloatText fFloatText)
    {
        if (fFloatText.content != null)
        {
            if (fFloatText.notOT)
            {
                FloatText.Show(fFloatText.hero, fFloatText.ftType, fFloatText.content);
            }
            else
            {
                FloatText.Show(fFloatText.hero, fFloatText.ftType, OTManager.Get(fFloatText.content, fFloatText.forOT));
            }
        }
        else
        {
            FloatText.Show(fFloatText.hero, fFloatText.ftType, fFloatText.intContent, fFloatText.isMagic);
        }
    }

    private void _FPosition(FPosition fPosition)
    {
        DHero hero = DisplayManager.instance.GetHero(fPosition.hero);
        if (hero != null)
        {
            hero.SetPosition(fPosition.position);
        }
    }

    private void _FScale(FScale fScale)
    {
        DHero hero = DisplayManager.instance.GetHero(fScale.hero);
        if (hero != null)
        {
            hero.SetScale(fScale.scale);
        }
    }

    private void _FSFX(FSFX fSFX)
    {
        Audio.PlayClip(fSFX.clip);
    }

    private void _FTurnFace(FTurnFace fTurnFace)
    {
        DHero hero = DisplayManager.instance.GetHero(fTurnFace.hero);
        if (hero != null)
        {
            hero.TurnFace();
        }
    }

    private void _FAnimation(FAnimation fAnimation)
    {
        DHero hero = DisplayManager.instance.GetHero(fAnimation.hero);
        if (hero != null)
        {
            hero.SetAnimation(fAnimation.animation.ToString(), fAnimation.isLoop);
        }
    }

    private void _FAnimationActive(FAnimationActive fAnimationActive)
    {
        DHero hero = DisplayManager.instance.GetHero(fAnimationActive.hero);
        if (hero != null)
        {
            hero.SetAnimationActive(fAnimationActive.isActive);
        }
    }

    private void _FAnimationColor(FAnimationColor fAnimationColor)
    {
        DHero hero = DisplayManager.instance.GetHero(fAnimationColor.hero);
        if (hero != null)
        {
            hero.SetAnimationColor(fAnimationColor.color);
        }
    }

    private void _FAnimationHSV(FAnimationHSV fAnimationHSV)
    {
        DHero hero = DisplayManager.instance.GetHero(fAnimationHSV.hero);
        if (hero != null)
        {
            hero.SetAnimationHSV(fAnimationHSV.hsv);
        }
    }

    private void _FAnimationTimeScale(FAnimationTimeScale fAnimationTimeScale)
    {
        DHero hero = DisplayManager.instance.GetHero(fAnimationTimeScale.hero);
        if (hero != null)
        {
            hero.SetAnimationTimeScale(fAnimationTimeScale.timeScale);
        }
    }

    /// <summary>
    /// Calls Burial on the hero view and also returns every effect registered for that hero to the
    /// pool; nothing happens if the hero has no view.
    /// </summary>
    private void _FBurial(FBurial fBurial)
    {
        DHero hero = DisplayManager.instance.GetHero(fBurial.hero);
        if (hero != null)
        {
            hero.Burial();
            List<DFX> fxs = DisplayManager.instance.GetFXs(fBurial.hero);
            foreach (DFX fx in fxs)
            {
                Pool.Recycle(fx.gameObject);
            }
        }
    }

    /// <summary>
    /// Creates the view for a new hero. The pool key is the template id plus "_animation" (tplID
    /// 1001 gives "1001_animation"), with "ANIMATION" as the second argument. A fresh DHero is
    /// attached and placed at the hero's logical position, and registering it is what lets later
    /// items for this hero find it.
    /// </summary>
    private void _FBirth(FBirth fBirth)
    {
        GameObject animationObj = Pool.Get(fBirth.hero.dynamicData.tplID + "_animation","ANIMATION");
        DHero dh = animationObj.AddComponent<DHero>();
        dh.hero = fBirth.hero;
        dh.transform.position = fBirth.hero.position;
        DisplayManager.instance.AddHero(dh);
    }

    /// <summary>
    /// Swaps the hero view's skeleton for the given asset.
    /// </summary>
    private void _FAnimationSkeleton(FAnimationSkeleton fAnimationSkeleton)
    {
        DHero hero = DisplayManager.instance.GetHero(fAnimationSkeleton.hero);
        if (hero != null)
        {
            hero.Skeleton(fAnimationSkeleton.asset);
        }
    }
    
    private void _FMorph(FMorph fMorph)
    {
       
    }
}
