// Floating text over a hero: a text key (with an argument, or shown as it is), or a number.
public class FFloatText : FDataItem
{
    public Hero hero;
    public FloatTextType ftType;
    public string content;
    public string forOT;
    public bool notOT;
    public int intContent;
    public bool isMagic;

    public FFloatText(Hero hero, FloatTextType ftType, string content) : base(Type.FFloatText)
    {
        this.hero = hero;
        this.ftType = ftType;
        this.content = content;
    }

    public FFloatText(Hero hero, FloatTextType ftType, string content, string forOT) : this(hero, ftType, content)
    {
        this.forOT = forOT;
    }

    /// <summary>
    /// The constructors never set both forOT and notOT.
    /// </summary>
    public FFloatText(Hero hero, FloatTextType ftType, string content, bool notOT) : this(hero, ftType, content)
    {
        this.notOT = notOT;
    }

    /// <summary>
    /// In the number form, content stays null and only intContent and isMagic carry the value.
    /// </summary>
    public FFloatText(Hero hero, FloatTextType ftType, int intContent, bool isMagic) : this(hero, ftType, null)
    {
        this.intContent = intContent;
        this.isMagic = isMagic;
    }
}
