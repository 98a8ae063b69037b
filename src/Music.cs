/// <summary>
/// 音乐
/// </summary>

#region 引用

using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

#endregion

[AddComponentMenu("Baba/Audio/Music")]
public class Music : MonoBehaviour
{
	#region 私有变量

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so GetInstance returns null before a Music component
	/// wakes or after it is destroyed.
	/// </summary>
	protected static Music instance;

	#endregion

	#region 类

	public enum MusicType
	{
		Back,
		Run,
		Other,
		Fly,
		Boss,
		Bossrun,
        Citie,
		DragonRun,
        OutBgm,
		ForestBgm,
	}

	/// <summary>
	/// One AudioSource per MusicType, filled in Start; every method except the named Play indexes
	/// it directly, so they need Start to have run.
	/// </summary>
	Dictionary<MusicType, AudioSource> musicDic = new Dictionary<MusicType, AudioSource>();
	public AudioSource[] AudioSouces
	{
		private set;
		get;
	}

	#endregion

	#region unity 事件

	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		// The dictionary is built first so that sources it creates are included in the AudioSouces
		// gathered next.
		InitMusicDic();
		AudioSouces = transform.GetComponentsInChildren<AudioSource>();
	}

	void InitMusicDic()
	{
		foreach (MusicType musicType in Enum.GetValues(typeof(MusicType)))
		{
			// Children are matched by enum name; a missing child gets a new 2D (panLevel 0) source
			// that does not play on awake, and a child without a source gets one added.
			Transform child_t = transform.FindChild(musicType.ToString());
			AudioSource m = null;
			if (child_t == null)
			{
				GameObject GO = new GameObject(musicType.ToString());
				m = GO.AddComponent<AudioSource>();
				GO.transform.parent = transform;
				GO.transform.localPosition = Vector3.zero;
				m.playOnAwake = false;
				m.rolloffMode = AudioRolloffMode.Linear;
				m.panLevel = 0;
			}
			else
			{
				m = child_t.GetComponent<AudioSource>();
				if(m == null)
					m = child_t.gameObject.AddComponent<AudioSource>();
			}
			musicDic.Add(musicType, m);
		}
	}

	#endregion

	#region 外部接口


	/// <summary>
	/// Creates a GameObject named Music carrying this component if none with that name exists; its
	/// Awake then sets instance.
	/// </summary>
	public static void prepare()
	{
		if (GameObject.Find("Music") == null)
		{
			GameObject music_go = new GameObject ("Music");
			music_go.AddComponent<Music> ();
		}
	}
	
	public static Music GetInstance()
	{
		return instance;
	}

	void OnDestroy()
	{
		instance = null;
	}

	void Update()
	{
		
	}

    public void Play(MusicType musicType, string musicName, bool loop = false, float volume = 1.0f, bool forceToPlay = false)
	{
		if(!musicDic.ContainsKey(musicType))
		{
			return;
		}

		if(string.IsNullOrEmpty(musicName))
		{
			return;
		}

		// Skips reloading when the same-named clip is already playing on that channel; names match
		// because the load callback renames the clip to musicName.
		if(musicDic[musicType].isPlaying && musicDic[musicType].clip.name.Equals(musicName))
		{
			return;
		}

        AudioSource audioSource = musicDic[musicType];
        // Loading completes in the callback; the channel, loop and volume are captured, and a null
        // result leaves the channel unchanged.
        ResourceHelper.LoadMp3(musicName, "music/" + musicName, delegate(string objname, UnityEngine.Object obj)
        {
            if (obj != null)
            {

                AudioClip clip = obj as AudioClip;
                clip.name = musicName;

                audioSource.clip = clip;
                audioSource.loop = loop;
                audioSource.volume = volume;
                audioSource.Play();
            }
        }, false);
	}

	public void Play(MusicType musicType, bool loop = false, float volume = 1.0f, bool forceToPlay = false)
	{
		// Replays whatever clip the channel already holds; with no clip or while already playing
		// it returns before loop and volume are touched.
		if(musicDic[musicType].clip == null)
		{
			return;
		}

		if(musicDic[musicType].isPlaying)
		{
			return;
		}

		musicDic[musicType].volume = volume;
		musicDic[musicType].loop = loop;
		musicDic[musicType].Play();
	}

	public void ChangeVolume(MusicType musicType, float volume, float  time = 1, float  delay = 0)
	{
		Hashtable args = new Hashtable();
		args.Add( "volume", volume );
		args.Add( "time", time );
		args.Add( "delay", delay );
		
		// iTween fades the volume of the AudioSource on that channel's GameObject to volume over
		// time seconds, after delay seconds.
		iTween.AudioTo(musicDic[musicType].gameObject, args);
	}

	/// <summary>
	/// Runs only when passed to StartCoroutine; the Back channel is faded whatever musicType is.
	/// </summary>
	public IEnumerator ChangeMusic(MusicType musicType, string targetName, float time)
	{
		// The Back channel fades to silence over time seconds, then waits time
		// seconds and fades the new track to 1 over time seconds.
		ChangeVolume(MusicType.Back, 0, time, 0);
		yield return new WaitForSeconds(time);
		Play(musicType, targetName, true, 1);
		ChangeVolume(musicType, 1, time, 0);
	}

	public void Stop(MusicType musicType)
	{
		if(musicDic[musicType].clip == null)
		{
			return;
		}
		musicDic[musicType].Stop();
	}

	public void Pause(MusicType musicType)
	{
		if(musicDic[musicType].clip == null)
		{
			return;
		}
		musicDic[musicType].Pause();
	}

	public void SetAllMusic(bool set)
	{
		for (int i = 0, count = AudioSouces.Length; i < count; i++)
		{
			// true disables every source gathered in Start, silencing all channels; false enables
			// them again.
			AudioSouces[i].enabled = !set;
		}
	}

	#endregion
}
