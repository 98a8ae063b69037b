using UnityEngine;

/// <summary>
/// AssetBundle 资源名工具
/// </summary>
public class AssetBundleLoader
{
    /// <summary>
    /// 是否为着色器资源（着色器不进资源组）
    /// </summary>
    public static bool IsShader(string name)
    {
        return name.ToLower().EndsWith(ResourceType.SHADER);
    }
}
