/*
 * Audio resource whose url is the raw base path plus the relative path and ".ogg"; its asset is a
 * clip, 3D when threeD is set.
 */
using UnityEngine;

/// <summary>
/// 音频资源，url 为不带扩展名的相对路径（如 "sound/voice_click"）
/// </summary>
public class OggResource : Resource
{
    public bool threeD;

    public OggResource(string name, string url, bool threeD)
        : base(name, ResourceLoader.getRawBasePath() + "/" + url + ".ogg", false)
    {
        this.threeD = threeD;
    }

    protected override UnityEngine.Object getAsset()
    {
        return www.GetAudioClip(threeD);
    }
}
