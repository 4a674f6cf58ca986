// A moving effect starts a new motion.
public class FMFXMotion : FDataItem
{
    public int id;
    public object[] args;

    public FMFXMotion(int id, params object[] args) : base(Type.FMFXMotion)
    {
        this.id = id;
        this.args = args;
    }
}
