/*
 * Stores bundle build settings as a ScriptableObject asset, holding a version record and a bundle
 * configuration.
 */
using UnityEngine;
using UnityEditor;

public class BundleBuilder : ScriptableObject {
	
	public Builder_VersionConfig version;
	//每一个文件夹需要打成几个包，每个文件夹是一个包文件
	public Builder_VersionBundleConfig config;
}

/// <summary>
/// Serializable, so Unity saves this record inside the asset.
/// </summary>
[System.Serializable]
public class Builder_VersionConfig
{
	public string version;
	public string language;
	public string os;
	//其他动态信息(ex.适配不同分辨率的节点文件)
	public Builder_OtherData[] other;
}
