using Helper.Config;

namespace Basic.Managers
{
    // Loading of one resource bundle: isLoadEnd once it stopped (loaded or failed), isLoadComplete once loaded.
    public interface IBundleLoader
    {
        VersionBundle versionBundle { get; }
        bool isLoadEnd { get; }
        bool isLoadComplete { get; }
        float GetProgress();
    }
}
