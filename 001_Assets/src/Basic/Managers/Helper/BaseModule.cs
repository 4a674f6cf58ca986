using PureMVC.Patterns;

namespace Basic.Managers.Helper
{
    // A game module: registers its mediators, proxies and commands in _Start and removes them in _Dispose.
    // ModuleManager runs it: _Init (which loads the module's level), then _Start once loading is over.
    public abstract class BaseModule
    {
        protected object _data;
        protected string _scene;

        private bool _started;
        private bool _disposed;

        public BaseModule(string scene = null)
        {
            _scene = scene;
        }

        protected static Facade facade
        {
            get { return Facade.Instance; }
        }

        // Least time in seconds between _Init and _Start when the module is entered with GotoModule.
        public virtual float prepareTime
        {
            get { return 0f; }
        }

        // True while the module's level is still loading.
        public virtual bool isLoading
        {
            get { return false; }
        }

        protected virtual void _Init()
        {
            _LoadLevel();
        }

        protected virtual void _LoadLevel()
        {
        }

        protected abstract void _Start();

        protected abstract void _Dispose();

        internal void Prepare(object data)
        {
            _data = data;
            _Init();
        }

        internal void Begin()
        {
            if (_disposed || _started)
            {
                return;
            }
            // a module removed during its own _Start is disposed there, as any started module
            _started = true;
            _Start();
        }

        internal void End()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            if (_started)
            {
                _Dispose();
            }
        }
    }
}
