// A hero's skeleton is swapped (null: its own).
public class FAnimationSkeleton : FDataItem
{
    public Hero hero;
    public SkeletonDataAsset asset;

    public FAnimationSkeleton(Hero hero, SkeletonDataAsset asset) : base(Type.FAnimationSkeleton)
    {
        this.hero = hero;
        this.asset = asset;
    }
}
