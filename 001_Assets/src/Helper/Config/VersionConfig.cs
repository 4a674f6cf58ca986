namespace Helper.Config
{
    // The version file: resource version and other settings (e.g. "update_package").
    public class VersionConfig
    {
        public int versionValue;
        public KeyValue[] other;
    }
}
