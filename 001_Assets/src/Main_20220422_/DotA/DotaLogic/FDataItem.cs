// A display record: the logic pushes it, FrameDataCmd shows it.
public abstract class FDataItem
{
    /// <summary>
    /// One member per record class. Each subclass passes its own member to the base constructor, so
    /// readers switch on type; FCombo, FMorph and FShake carry nothing besides it.
    /// </summary>
    public enum Type
    {
        FAnimation,
        FAnimationActive,
        FAnimationColor,
        FAnimationHSV,
        FAnimationTimeScale,
        FAnimationSkeleton,
        FBirth,
        FBurial,
        FDie,
        FFloating,
        FFloatText,
        FFXBirth,
        FFXDie,
        FFXOccor,
        FMFXBirth,
        FMFXMotion,
        FPosition,
        FScale,
        FSFX,
        FTurnFace,
        FMorph,
        FCombo,
        FShake,
    }

    public readonly Type type;

    protected FDataItem(Type type)
    {
        this.type = type;
    }
}
