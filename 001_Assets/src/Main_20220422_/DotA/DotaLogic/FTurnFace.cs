// A hero turns round.
public class FTurnFace : FDataItem
{
    public Hero hero;

    public FTurnFace(Hero hero) : base(Type.FTurnFace)
    {
        this.hero = hero;
    }
}
