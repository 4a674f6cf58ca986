namespace Helper.Config
{
    // The bundle list (config file) of a resource version.
    public class VersionBundleConfig
    {
        public int versionValue;
        public VersionBundle[] bundles;
    }
}
