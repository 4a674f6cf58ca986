/*
 * Static catalogue of build-target presets, one PlatformData per SDK platform, channel, language
 * and stage. Each entry is built with an object initializer that sets the server address and its
 * fallback, the two ports, the resource host, the payment callbacks and the two version strings.
 * The version constants below feed several entries, so changing one moves every entry that names
 * it. Every entry uses the same bindPort and the same platform_gameKey value. Fields an entry does
 * not assign keep their C# defaults, which are the enum's zero member for enums and false for
 * isJailbreak.
 */
using WildFire.Support;

/// <summary>
/// Entries come in related groups. The jaltelin release entries use port 10301, a host name in ip
/// and a numeric defaultIp. Their _release_test twins keep release versionType and port 10301, but
/// switch platform to zalmerio, set ip equal to defaultIp and leave host empty. All develop entries
/// use port 7301 with ip and defaultIp equal. A new target is usually a copy of the closest group
/// member with id, platform, channelLabel and host changed.
/// </summary>
public class PlatformDataAll
{
    /// <summary>
    /// Every pcl entry uses this for both version and bundleVersion. Each pcl host is a fixed
    /// prefix, then this value, then a slash, so the resource paths change along with it. For
    /// example, 1.2.8 yields a host ending in /1.2.8/.
    /// </summary>
    public const string PCL_VERSION = "1.2.8";
    /// <summary>
    /// This is the bundleVersion of every jaltelin entry and the version of the first entry. The
    /// jaltelin host strings write their version folder out literally rather than building it from
    /// this constant, so editing it leaves those paths unchanged.
    /// </summary>
    public const string JALTELIN_VERSION = "1.0.7";
    /// <summary>
    /// This is the version field of every jaltelin entry, so on those entries version and
    /// bundleVersion differ: version reads 1.0.9 while bundleVersion reads 1.0.7.
    /// </summary>
    public const string JALTELIN_VERSION_SERVER = "1.0.9";
    /// <summary>
    /// Only the dorvevia_zalmerio entry uses this, for both version and bundleVersion. The
    /// dorvevia_qzone entry sets its own version literal and leaves bundleVersion empty.
    /// </summary>
    public const string DORVEVIA_VERSION = "1.2.5";
	
	/// <summary>
	/// The field is public and static but not readonly, so any code can replace the array or change
	/// an entry, and every reader then sees the change. An entry's index and its id are separate;
	/// every entry after the first assigns id explicitly. payCallbackUrl and payCallbackUrlSandBox
	/// are filled only in the pcl entries, with a different endpoint per store or web target; all
	/// others leave both empty. isJailbreak is true only on the iOS entries of the jaltelin_onesdk
	/// and jaltelin_haima platforms. channelLabel is set on only some entries.
	/// </summary>
	public static PlatformData[] all = new PlatformData[]
	{	
		new PlatformData(){
            // This entry assigns no id, versionType or channelLabel, so each keeps its enum
            // default. PlatformData already initialises platform to zalmerio, and the field
            // initializer runs before this assignment, so the value is unchanged. The next entry
            // is its EN_US twin, differing in id, language and version.
            platform = SDKPlatform.zalmerio,
			language = Language.ZH_CN,

			ip = "192.168.1.215",
			defaultIp = "192.168.1.215",
			port = 7301,
			bindPort = 7302,
			host = string.Empty,
			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,
			version = JALTELIN_VERSION,
			bundleVersion = string.Empty,
			platform_gameKey = "YOUR_GAME_KEY",
		},
        new PlatformData()
        {
            id = PlatformDataEnum.zalmerio_EN_US,

            platform = SDKPlatform.zalmerio,
            language = Language.EN_US,

            ip = "192.168.1.215",
            defaultIp = "192.168.1.215",
            port = 7301,
            bindPort = 7302,
            host = string.Empty,
            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,
            version = "1.2.0",
            bundleVersion = string.Empty,
            platform_gameKey = "YOUR_GAME_KEY",
        },
		new PlatformData(){
			id = PlatformDataEnum.zalmerio_mainland_test,
			
            platform = SDKPlatform.zalmerio,
			language = Language.ZH_CN,
			
			ip = "203.0.113.10",
			defaultIp = "203.0.113.10",
			port = 7301,
			bindPort = 7302,
			host = string.Empty,
			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,
			version = "1.0.0",
			bundleVersion = "1.0.0",
			platform_gameKey = "YOUR_GAME_KEY",
		},

        new PlatformData(){
            id = PlatformDataEnum.dorvevia_zalmerio,

            platform = SDKPlatform.zalmerio,
            language = Language.ZH_CN,

            ip = "203.0.113.11",
            defaultIp = "203.0.113.11",
            port = 7301,
            bindPort = 7302,
            host = string.Empty,
            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,
            version = DORVEVIA_VERSION,
            bundleVersion = DORVEVIA_VERSION,
            platform_gameKey = "YOUR_GAME_KEY",
        },
   	
		new PlatformData(){
			id = PlatformDataEnum.jaltelin_test,
			
            platform = SDKPlatform.zalmerio,
			versionType = VersionType.release,
			language = Language.ZH_CN,
			
			ip = "account.operator.example",
			defaultIp = "203.0.113.10",
			port = 10301,
			bindPort = 7302,
			host = string.Empty,
			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,
			version = JALTELIN_VERSION_SERVER,
			bundleVersion = JALTELIN_VERSION,
			platform_gameKey = "YOUR_GAME_KEY",
		},

		new PlatformData(){
			id = PlatformDataEnum.jaltelin_uc_android_release,
			
            platform = SDKPlatform.uc,
			versionType = VersionType.release,
			language = Language.ZH_CN,
			
			ip = "account.operator.example",
			defaultIp = "203.0.113.12",
			port = 10301,
			bindPort = 7302,
			host = "http://resource.operator.example:6020/zszb/jaltelin/release/zh_cn/android/1.0.7/jaltelin_uc/",
			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,
			version = JALTELIN_VERSION_SERVER,
			bundleVersion = JALTELIN_VERSION,
			platform_gameKey = "YOUR_GAME_KEY",
		},

        new PlatformData()
        {
            id = PlatformDataEnum.jaltelin_uc_dg_android_develop,
            platform = SDKPlatform.uc_donggu,
            language = Language.ZH_CN,

            ip = "203.0.113.10",
            defaultIp = "203.0.113.10",
            port = 7301,
            bindPort = 7302,
            host = "http://resource.operator.example:6020/zszb/jaltelin/release/zh_cn/android/1.0.7/jaltelin_uc_donggu/",
            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,
            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,
            platform_gameKey = "YOUR_GAME_KEY",
        },

        new PlatformData()
        {
            id = PlatformDataEnum.jaltelin_uc_dg_android_release,
            platform = SDKPlatform.uc_donggu,
            versionType = VersionType.release,
            language = Language.ZH_CN,

            ip = "account.operator.example",
            defaultIp = "203.0.113.12",
            port = 10301,
            bindPort = 7302,
            host = "http://resource.operator.example:6020/zszb/jaltelin/release/zh_cn/android/1.0.7/jaltelin_uc_donggu/",
            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,
            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,
            platform_gameKey = "YOUR_GAME_KEY",
        },


        new PlatformData(){
			id = PlatformDataEnum.jaltelin_uc_android_release_test,
			
            platform = SDKPlatform.zalmerio,
			versionType = VersionType.release,
			language = Language.ZH_CN,
			
			ip = "203.0.113.12",
			defaultIp = "203.0.113.12",
			port = 10301,
			bindPort = 7302,
			host = string.Empty,
			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,
			version = JALTELIN_VERSION_SERVER,
			bundleVersion = JALTELIN_VERSION,
			platform_gameKey = "YOUR_GAME_KEY",
		},
		
		new PlatformData(){
			id = PlatformDataEnum.jaltelin_lengjing_android_release,
			
            platform = SDKPlatform.jaltelin_lengjing,
			versionType = VersionType.release,
			language = Language.ZH_CN,
			
			ip = "account.operator.example",
			defaultIp = "203.0.113.12",
			port = 10301,
			bindPort = 7302,
			host = "http://resource.operator.example:6020/zszb/jaltelin/release/zh_cn/android/1.0.7/jaltelin_lengjing/",
			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,
			version = JALTELIN_VERSION_SERVER,
			bundleVersion = JALTELIN_VERSION,
			platform_gameKey = "YOUR_GAME_KEY",
		},
		
		new PlatformData(){
			id = PlatformDataEnum.jaltelin_lengjing_android_release_test,
			
            platform = SDKPlatform.zalmerio,
			versionType = VersionType.release,
			language = Language.ZH_CN,
			
			ip = "203.0.113.12",
			defaultIp = "203.0.113.12",
			port = 10301,
			bindPort = 7302,
			host = string.Empty,
			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,
			version = JALTELIN_VERSION_SERVER,
			bundleVersion = JALTELIN_VERSION,
			platform_gameKey = "YOUR_GAME_KEY",
		},
		
		new PlatformData(){
			id = PlatformDataEnum.jaltelin_4399_android_release,
			
            platform = SDKPlatform.jaltelin_4399,
			channelLabel = SDKChannelLabel.CHANNEL_4399,
			versionType = VersionType.release,
			language = Language.ZH_CN,
			
			ip = "account.operator.example",
			defaultIp = "203.0.113.12",
			port = 10301,
			bindPort = 7302,
			host = "http://resource.operator.example:6020/zszb/jaltelin/release/zh_cn/android/1.0.7/jaltelin_4399/",
			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,
			version = JALTELIN_VERSION_SERVER,
			bundleVersion = JALTELIN_VERSION,
			platform_gameKey = "YOUR_GAME_KEY",
		},
		
		new PlatformData(){
			id = PlatformDataEnum.jaltelin_muzhiwan_android_release,
			
            platform = SDKPlatform.jaltelin_muzhiwan,
			channelLabel = SDKChannelLabel.CHANNEL_muzhiwan,
			versionType = VersionType.release,
			language = Language.ZH_CN,
			
			ip = "account.operator.example",
			defaultIp = "203.0.113.12",
			port = 10301,
			bindPort = 7302,
			host = "http://resource.operator.example:6020/zszb/jaltelin/release/zh_cn/android/1.0.7/jaltelin_muzhiwan/",
			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,
			version = JALTELIN_VERSION_SERVER,
			bundleVersion = JALTELIN_VERSION,
			platform_gameKey = "YOUR_GAME_KEY",
		},
		
		new PlatformData(){
			id = PlatformDataEnum.jaltelin_leju_android_release,
			
            platform = SDKPlatform.jaltelin_leju,
			channelLabel = SDKChannelLabel.CHANNEL_leju,
			versionType = VersionType.release,
			language = Language.ZH_CN,
			
			ip = "account.operator.example",
			defaultIp = "203.0.113.12",
			port = 10301,
			bindPort = 7302,
			host = "http://resource.operator.example:6020/zszb/jaltelin/release/zh_cn/android/1.0.7/jaltelin_leju/",
			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,
			version = JALTELIN_VERSION_SERVER,
			bundleVersion = JALTELIN_VERSION,
			platform_gameKey = "YOUR_GAME_KEY",
		},

		new PlatformData(){
			id = PlatformDataEnum.jaltelin_one_sdk_pp_ios_release,
			
			platform = SDKPlatform.jaltelin_onesdk,
			channelLabel = SDKChannelLabel.CHANNEL_ppzhushou,
			versionType = VersionType.release,
			language = Language.ZH_CN,
            isJailbreak = true,
			
			ip = "account.operator.example",
			defaultIp = "203.0.113.12",
			port = 10301,
			bindPort = 7302,
			host = "http://resource.operator.example:6020/zszb/jaltelin/release/zh_cn/ios/1.0.7/jaltelin_pp/",
			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,
			version = JALTELIN_VERSION_SERVER,
			bundleVersion = JALTELIN_VERSION,
			platform_gameKey = "YOUR_GAME_KEY",
		},

        new PlatformData(){
            id = PlatformDataEnum.jaltelin_one_sdk_xy_ios_release,
            
            platform = SDKPlatform.jaltelin_onesdk,
            channelLabel = SDKChannelLabel.CHANNEL_xyyouxizhushou,
            versionType = VersionType.release,
            language = Language.ZH_CN,
            isJailbreak = true,
            
            ip = "account.operator.example",
			defaultIp = "203.0.113.12",
			port = 10301,
			bindPort = 7302,
			host = "http://resource.operator.example:6020/zszb/jaltelin/release/zh_cn/ios/1.0.7/jaltelin_xy/",
			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,
			version = JALTELIN_VERSION_SERVER,
			bundleVersion = JALTELIN_VERSION,
			platform_gameKey = "YOUR_GAME_KEY",
        },

        new PlatformData(){
            id = PlatformDataEnum.jaltelin_one_sdk_91_ios_release,
            
            platform = SDKPlatform.jaltelin_onesdk,
            channelLabel = SDKChannelLabel.CHANNEL_91,
            versionType = VersionType.release,
            language = Language.ZH_CN,
            isJailbreak = true,
            
            ip = "account.operator.example",
			defaultIp = "203.0.113.12",
			port = 10301,
			bindPort = 7302,
			host = "http://resource.operator.example:6020/zszb/jaltelin/release/zh_cn/ios/1.0.7/jaltelin_91/",
			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,
			version = JALTELIN_VERSION_SERVER,
			bundleVersion = JALTELIN_VERSION,
			platform_gameKey = "YOUR_GAME_KEY",
        },

        new PlatformData() {
            id = PlatformDataEnum.jaltelin_one_sdk_aisi_ios_release,

            platform = SDKPlatform.jaltelin_onesdk,
            channelLabel = SDKChannelLabel.CHANNEL_aisi,
            versionType = VersionType.release,
            language = Language.ZH_CN,
            isJailbreak = true,

            ip = "account.operator.example",
            defaultIp = "203.0.113.12",
            port = 10301,
            bindPort = 7302,
            host = "http://resource.operator.example:6020/zszb/jaltelin/release/zh_cn/ios/1.0.7/jaltelin_aisi/",
            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,
            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,
            platform_gameKey = "YOUR_GAME_KEY",
        },

        new PlatformData() {
            id = PlatformDataEnum.jaltelin_one_sdk_itools_ios_release,

            platform = SDKPlatform.jaltelin_onesdk,
            channelLabel = SDKChannelLabel.CHANNEL_itools,
            versionType = VersionType.release,
            language = Language.ZH_CN,
            isJailbreak = true,

            ip = "account.operator.example",
            defaultIp = "203.0.113.12",
            port = 10301,
            bindPort = 7302,
            host = "http://resource.operator.example:6020/zszb/jaltelin/release/zh_cn/ios/1.0.7/jaltelin_itools/",
            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,
            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,
            platform_gameKey = "YOUR_GAME_KEY",
        },

        new PlatformData() {
            id = PlatformDataEnum.jaltelin_one_sdk_kuaiyong_ios_release,

            platform = SDKPlatform.jaltelin_onesdk,
            channelLabel = SDKChannelLabel.CHANNEL_kuaiyong,
            versionType = VersionType.release,
            language = Language.ZH_CN,
            isJailbreak = true,

            ip = "account.operator.example",
            defaultIp = "203.0.113.12",
            port = 10301,
            bindPort = 7302,
            host = "http://resource.operator.example:6020/zszb/jaltelin/release/zh_cn/ios/1.0.7/jaltelin_kuaiyong/",
            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,
            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,
            platform_gameKey = "YOUR_GAME_KEY",
        },

        new PlatformData() { 
            id = PlatformDataEnum.jaltelin_one_sdk_tongbutui_ios_release,

            platform = SDKPlatform.jaltelin_onesdk,
            channelLabel = SDKChannelLabel.CHANNEL_tongbutui,
            versionType = VersionType.release,
            language = Language.ZH_CN,
            isJailbreak = true,

            ip = "account.operator.example",
            defaultIp = "203.0.113.12",
            port = 10301,
            bindPort = 7302,
            host = "http://resource.operator.example:6020/zszb/jaltelin/release/zh_cn/ios/1.0.7/jaltelin_tongbutui/",
            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,
            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,
            platform_gameKey = "YOUR_GAME_KEY",
        },

		new PlatformData(){
			id = PlatformDataEnum.jaltelin_haima_ios_release,
			
            platform = SDKPlatform.jaltelin_haima,
			versionType = VersionType.release,
			language = Language.ZH_CN,
            isJailbreak = true,
			
			ip = "account.operator.example",
			defaultIp = "203.0.113.12",
			port = 10301,
			bindPort = 7302,
			host = "http://resource.operator.example:6020/zszb/jaltelin/release/zh_cn/ios/1.0.7/jaltelin_haima/",
			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,
			version = JALTELIN_VERSION_SERVER,
			bundleVersion = JALTELIN_VERSION,
			platform_gameKey = "YOUR_GAME_KEY",
		},
		

		
		new PlatformData(){
			id = PlatformDataEnum.pcl_test,
			
            platform = SDKPlatform.zalmerio,
			language = Language.EN_US,
			
			ip = "203.0.113.13",
			defaultIp = "203.0.113.13",
			port = 7301,
			bindPort = 7302,
			host = "https://src.publisher.example/develop/zszb/pcl/en_us/android/" + PCL_VERSION + "/",
			payCallbackUrl = "http://account.publisher.example:6005/ps/googleplay.do",
			payCallbackUrlSandBox = "http://203.0.113.13:6005/ps/googleplay.do",
			version = PCL_VERSION,
			bundleVersion = PCL_VERSION,
			platform_gameKey = "YOUR_GAME_KEY",
		},
		
        //Facebook
        new PlatformData(){
            id = PlatformDataEnum.pcl_facebook_android_develop,

            platform = SDKPlatform.pcl_facebook,

            language = Language.EN_US,

            ip = "203.0.113.13",
            defaultIp = "203.0.113.13",
            port = 7301,
            bindPort = 7302,

            host = "https://src.publisher.example/develop/zszb/pcl/en_us/android/" + PCL_VERSION + "/",
            payCallbackUrl = "http://account.publisher.example:6005/ps/googleplay.do",
            payCallbackUrlSandBox = "http://203.0.113.13:6005/ps/googleplay.do",
            version = PCL_VERSION,
            bundleVersion = PCL_VERSION,
            platform_gameKey = "YOUR_GAME_KEY",
        },

        new PlatformData(){
            id = PlatformDataEnum.pcl_facebook_ios_develop,

            platform = SDKPlatform.pcl_facebook,

            language = Language.EN_US,

            ip = "203.0.113.13",
            defaultIp = "203.0.113.13",
            port = 7301,
            bindPort = 7302,

            host = "https://src.publisher.example/develop/zszb/pcl/en_us/ios/" + PCL_VERSION + "/",
            payCallbackUrl = "http://account.publisher.example:6005/ps/appstore.do",
            payCallbackUrlSandBox = "http://203.0.113.13:6005/ps/appstoreSandbox.do",
            version = PCL_VERSION,
            bundleVersion = PCL_VERSION,
            platform_gameKey = "YOUR_GAME_KEY",
        },

        new PlatformData(){
            id = PlatformDataEnum.pcl_facebook_web_develop,

            platform = SDKPlatform.pcl_facebook,

            language = Language.EN_US,

            ip = "203.0.113.13",
            defaultIp = "203.0.113.13",
            port = 7301,
            bindPort = 7302,

            host = "https://src.publisher.example/develop/zszb/pcl/en_us/web/" + PCL_VERSION + "/",
            payCallbackUrl = "http://account.publisher.example:6005/ps/facebook.do",
            payCallbackUrlSandBox = "http://203.0.113.13:6005/ps/facebookTest.do",
            version = PCL_VERSION,
            bundleVersion = PCL_VERSION,
            platform_gameKey = "YOUR_GAME_KEY",
        },

        new PlatformData(){
            id = PlatformDataEnum.pcl_facebook_android_release,

            platform = SDKPlatform.pcl_facebook,
            versionType = VersionType.release,

            language = Language.EN_US,

            ip = "account.publisher.example",
            defaultIp = "203.0.113.14",
            port = 7301,
            bindPort = 7302,

            host = "https://cdn.publisher.example/zszb/pcl/release/en_us/android/" + PCL_VERSION + "/",
            payCallbackUrl = "http://account.publisher.example:6005/ps/googleplay.do",
            payCallbackUrlSandBox = "http://203.0.113.13:6005/ps/googleplay.do",
            version = PCL_VERSION,
            bundleVersion = PCL_VERSION,
            platform_gameKey = "YOUR_GAME_KEY",
        },

        new PlatformData(){
            id = PlatformDataEnum.pcl_facebook_ios_release,

            platform = SDKPlatform.pcl_facebook,
            versionType = VersionType.release,

            language = Language.EN_US,

            ip = "account.publisher.example",
            defaultIp = "203.0.113.14",
            port = 7301,
            bindPort = 7302,

            host = "https://cdn.publisher.example/zszb/pcl/release/en_us/ios/" + PCL_VERSION + "/",
            payCallbackUrl = "http://account.publisher.example:6005/ps/appstore.do",
            payCallbackUrlSandBox = "http://203.0.113.13:6005/ps/appstoreSandbox.do",
            version = PCL_VERSION,
            bundleVersion = PCL_VERSION,
            platform_gameKey = "YOUR_GAME_KEY",
        },

        new PlatformData(){
            id = PlatformDataEnum.pcl_facebook_web_release,

            platform = SDKPlatform.pcl_facebook,
            versionType = VersionType.release,

            language = Language.EN_US,

            ip = "account.publisher.example",
            defaultIp = "203.0.113.14",
            port = 7301,
            bindPort = 7302,

            host = "https://cdn.publisher.example/zszb/pcl/release/en_us/web/" + PCL_VERSION + "/",
            payCallbackUrl = "http://account.publisher.example:6005/ps/facebook.do",
            payCallbackUrlSandBox = "http://203.0.113.13:6005/ps/facebookTest.do",
            version = PCL_VERSION,
            bundleVersion = PCL_VERSION,
            platform_gameKey = "YOUR_GAME_KEY",
        },

        //DorveVia

        new PlatformData(){
			id = PlatformDataEnum.dorvevia_qzone_web_develop,
			
            platform = SDKPlatform.dorvevia_qzone,
			channelLabel = SDKChannelLabel.CHANNEL_QZONE,
			language = Language.EN_US,
			
			ip = "192.168.1.215",
			port = 7301,
			bindPort = 7302,
			defaultIp = "192.168.1.215",
			host = "http://192.168.1.22/uproject/",
            payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,
            version = "1.2.0",
            bundleVersion = string.Empty,
			platform_gameKey = "YOUR_GAME_KEY",
		},
	};
} 
