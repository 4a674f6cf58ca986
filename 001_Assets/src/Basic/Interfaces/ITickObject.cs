namespace Basic.Interfaces
{
    // An object that Engine updates once a frame (Engine.AddTickObject).
    public interface ITickObject
    {
        void Update();
    }
}
