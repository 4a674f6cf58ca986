/*
 * Plain mutable record of one build target's settings: SDK platform, channel, stage, language,
 * server address and fallback, ports, resource host, payment callbacks and versions.
 */
using WildFire.Support;

public class PlatformData
{
    public PlatformDataEnum id;
    public SDKChannelLabel channelLabel;
    public VersionType versionType;
    public Language language;
    public bool isJailbreak;
    public string ip;
    public string defaultIp;
    public int port;
    public int bindPort;
    public string host;
    public string payCallbackUrl;
    public string payCallbackUrlSandBox;
    public string version;
    public string bundleVersion;
    public string platform_gameKey;
    /// <summary>
    /// Entries that leave platform unset keep zalmerio.
    /// </summary>
    public SDKPlatform platform = SDKPlatform.zalmerio;
}
