// The screen shakes.
public class FShake : FDataItem
{
    public FShake() : base(Type.FShake)
    {
    }
}
