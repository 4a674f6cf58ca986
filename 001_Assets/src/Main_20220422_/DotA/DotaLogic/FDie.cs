// A hero dies.
public class FDie : FDataItem
{
    public Hero hero;
    /// <summary>
    /// Stored exactly as the caller passes it; the record does not work it out.
    /// </summary>
    public bool isSummoned;

    public FDie(Hero hero, bool isSummoned) : base(Type.FDie)
    {
        this.hero = hero;
        this.isSummoned = isSummoned;
    }
}
