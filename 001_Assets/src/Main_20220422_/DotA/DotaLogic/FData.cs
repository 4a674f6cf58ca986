using System.Collections.Generic;

// The display records that one frame of the match produced.
public class FData
{
    public int frame;
    public List<FDataItem> data = new List<FDataItem>();
}
