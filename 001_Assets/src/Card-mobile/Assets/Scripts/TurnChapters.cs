using System.Collections.Generic;

// All chapters of one kind of copy (DotaType).
public class TurnChapters
{
    public DotaType type;
    public string name;
    public List<TurnChapter> chapters = new List<TurnChapter>();

    public TurnChapters(int type, string name)
    {
        // An int outside DotaType's named values still casts and stays a bare number.
        this.type = (DotaType)type;
        this.name = name;
    }
}
