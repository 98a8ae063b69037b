/*
 * Keeps a static handle to the most recently awoken instance and plays named clips on its child
 * AudioSources. Play picks the first source that is not playing, loads sound/ plus the name, and
 * starts the clip when the load callback delivers it. The other two methods stop or disable every
 * source.
 */
using UnityEngine;

[AddComponentMenu("Zalrinor/Audio/Sound")]
public class Sound : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; null until some Sound has awoken.
    /// </summary>
    protected static Sound instance;
    /// <summary>
    /// 声源组件
    /// </summary>
    public AudioSource[] AudioSouces { get; private set; }

    /// <summary>
    /// 声源组长度
    /// </summary>
    int length;
    /// <summary>
    /// Private constructor, so other classes cannot create it with new.
    /// </summary>
    Sound()
    {
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        AudioSouces = transform.GetComponentsInChildren<AudioSource>();
        // Cached once in Start; a Play call before Start sees 0 and plays nothing.
        length = AudioSouces.Length;
    }

    public static Sound getInstance()
    {
        return instance;
    }
    /// <summary>
    /// 播放声音
    /// </summary>
    /// <param name="name">声音的名字</param>
    /// <param name="volume">Sound音量</param>
    /// <param name="loop">是否循环</param>
    public void Play(string name, float volume = 1, bool loop = false, bool threeD = true)
    {
        // Returns when sound is off in Config or the name is null or empty.
        if (!Config.sound)
        {
            return;
        }
        if (string.IsNullOrEmpty(name)) return;
        //循环查找空闲的Sound
        for (int i = 0; i < length; i++)
        {
            AudioSource audio = AudioSouces[i];
            if (audio.isPlaying) continue;
            // The callback reads i, which still holds the chosen index because the method returns
            // right after the request; if every source is busy, the sound is dropped.
            ResourceHelper.LoadMp3(name, "sound/" + name, delegate(string objname, UnityEngine.Object obj)
            {
                if (obj != null)
                {
                    AudioClip thisaudio = obj as AudioClip;
                    thisaudio.name = name;
                    AudioSouces[i].clip = thisaudio;
                    AudioSouces[i].loop = loop;
                    AudioSouces[i].volume = volume;
                    AudioSouces[i].Play();
                }
                else
                {
                    Debug.Log("音效为空!" + objname);
                }
            }, false);
            return;
        }
        //没有空闲的，这里没有做任何处理
    }
    /// <summary>
    /// 停止所有的声音
    /// </summary>
    public void StopAllSounds()
    {
        int length = AudioSouces.Length;
        for (int i = 0; i < length; i++)
        {
            if (AudioSouces[i].isPlaying)
                AudioSouces[i].Stop();
        }
    }
    /// <summary>
    /// 设置Sound
    /// </summary>
    public void SetAllSounds(bool set)
    {
        int length = AudioSouces.Length;
        for (int i = 0; i < length; i++)
        {
            // true disables every source, and false enables them again.
            AudioSouces[i].enabled = !set;
        }
    }
}
