using System;

namespace Helper.Config
{
    // Reads the version file and the bundle list of the client's resources.
    public interface IVersionManager
    {
        VersionConfig version { get; }
        VersionBundle[] shouldLoadBundles { get; }
        void LoadVersion(Action onComplete, Action onError);
        void LoadConfig(Action onComplete, Action onError);
        VersionBundle GetVersionBundle(string id);
    }
}
