namespace Basic.Managers
{
    // A data manager started after login and cleared on leaving.
    public interface IManager
    {
        /// <summary>
        /// The managers here remove in Clear the listeners Init added.
        /// </summary>
        void Init();
        void Clear();
    }
}
