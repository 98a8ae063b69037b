/*
 * Maps each animation state of a character to a legacy Animation clip name, layer and wrap mode,
 * and plays, stops, cross-fades or queues clips by state instead of by name. Awake fills the
 * dictionary through InitAnimDictionary, which then calls InitAnimInfo to push layer and wrap mode
 * onto every clip the Animation component actually has. Each playback method looks up the state's
 * clip name and does nothing when the component, the dictionary entry or the clip is missing;
 * several of them only log a message in that case. Subclasses can extend the table by overriding
 * InitAnimDictionary, Awake or CrossFade.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Holds the playback settings for one state; animState repeats the dictionary key it is stored
/// under, and the object is shared by reference, so changes made through GetAnimDictionary reach
/// every later lookup.
/// </summary>
public class AnimInfo
{
    public AnimManagerBase.EnAnimState animState { set; get; }
    public string animName { set; get; }
    public int ainmLayer { set; get; }
    public WrapMode animMode { set; get; }

    public AnimInfo(AnimManagerBase.EnAnimState en_state, string str_aniName, int n_layer, WrapMode en_mode)
    {
        animState = en_state;
        animName = str_aniName;
        ainmLayer = n_layer;
        animMode = en_mode;
    }
}

public class AnimManagerBase : MonoBehaviour 
{
    /// <summary>
    /// Stand is 0 and each following member counts up by one, so inserting a member shifts the
    /// number of every later one; None marks "no state" in the queue methods and is never
    /// registered in the dictionary, so lookups for it always fail.
    /// </summary>
    public enum EnAnimState
    {
        Stand = 0,
        Run,
        Roll_1,
        Roll_2,

        StandBy,
        StandBy_1,
        StandBy_2,
        StandBy_3,
        StandBy_4,

        Run_2,
        Run_3,
        Run_4,

        Run_7,


        Jump,
        Jump_2,
        Jump_3,

        MoveLeft,
        MoveRight,

        Slide,
        Slide_2,
        Slide_3,

        Recover,

        Die_1,
        Die_2,
        Die_3,
        Die_4,
        Die_5,
        Die_6,
        Die_7,
        Die_8,
        Drop,

        Attack_1,
        Attack_2,
        Attack_3,
        Attack_4,

        Block_1,
        Block_2,
        Block_3,
        Block_4,
        Block_5,
        Block_6,
        Block_7,
        Block_8,
        Block_9,
        Block_10,

        Beaten_1,

        Fly_1,
        Fly_2,
        Fly_3,

        Win_1,

        None,
    }

    /// <summary>
    /// Keyed by state; filled once in Awake and changed afterwards only through the Update methods
    /// or through the reference GetAnimDictionary returns.
    /// </summary>
    protected Dictionary<EnAnimState, AnimInfo> dic_animInfo = new Dictionary<EnAnimState, AnimInfo>();

    /// <summary>
    /// An override that skips base.Awake leaves the dictionary empty, and every play, stop and
    /// query call then finds nothing.
    /// </summary>
    protected virtual void Awake()
    {
        InitAnimDictionary();
    }

    /// <summary>
    /// Empty hook that Unity calls when another collider enters this object's trigger; subclasses
    /// override it.
    /// </summary>
    protected virtual void OnTriggerEnter(Collider other)
    {
    }

    /// <summary>
    /// Registers every state except None, all on layer 1; looping clips such as stand, run and
    /// slide use WrapMode.Loop and one-shot clips use WrapMode.Once. Dictionary.Add throws on a
    /// duplicate key, so an override that calls the base and then adds an existing state fails at
    /// startup, and entries added after the base call miss the InitAnimInfo pass below.
    /// </summary>
    protected virtual void InitAnimDictionary()
    {
        dic_animInfo.Add(EnAnimState.Stand, new AnimInfo(EnAnimState.Stand, "stand", 1, WrapMode.Loop));
        dic_animInfo.Add(EnAnimState.StandBy, new AnimInfo(EnAnimState.StandBy, "standby", 1, WrapMode.Loop));
        dic_animInfo.Add(EnAnimState.StandBy_1, new AnimInfo(EnAnimState.StandBy_1, "standby_1", 1, WrapMode.Loop));
        dic_animInfo.Add(EnAnimState.StandBy_2, new AnimInfo(EnAnimState.StandBy_2, "standby_2", 1, WrapMode.Loop));
        dic_animInfo.Add(EnAnimState.StandBy_3, new AnimInfo(EnAnimState.StandBy_3, "standby_3", 1, WrapMode.Loop));
        dic_animInfo.Add(EnAnimState.StandBy_4, new AnimInfo(EnAnimState.StandBy_4, "standby_4", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Run, new AnimInfo(EnAnimState.Run, "run", 1, WrapMode.Loop));
        dic_animInfo.Add(EnAnimState.Run_2, new AnimInfo(EnAnimState.Run_2, "run_2", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Run_3, new AnimInfo(EnAnimState.Run_3, "run_3", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Run_4, new AnimInfo(EnAnimState.Run_4, "run_4", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Jump, new AnimInfo(EnAnimState.Jump, "jump", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Jump_2, new AnimInfo(EnAnimState.Jump_2, "jump_2", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Jump_3, new AnimInfo(EnAnimState.Jump_3, "jump_3", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Roll_1, new AnimInfo(EnAnimState.Roll_1, "roll_1", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Roll_2, new AnimInfo(EnAnimState.Roll_2, "roll_2", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.MoveLeft, new AnimInfo(EnAnimState.MoveLeft, "moveleft", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.MoveRight, new AnimInfo(EnAnimState.MoveRight, "moveright", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Slide, new AnimInfo(EnAnimState.Slide, "slide", 1, WrapMode.Loop));
        dic_animInfo.Add(EnAnimState.Slide_2, new AnimInfo(EnAnimState.Slide_2, "slide_2", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Slide_3, new AnimInfo(EnAnimState.Slide_3, "slide_3", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Recover, new AnimInfo(EnAnimState.Recover, "recover", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Die_1, new AnimInfo(EnAnimState.Die_1, "die_1", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Die_2, new AnimInfo(EnAnimState.Die_2, "die_2", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Die_3, new AnimInfo(EnAnimState.Die_3, "die_3", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Die_4, new AnimInfo(EnAnimState.Die_4, "die_4", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Die_5, new AnimInfo(EnAnimState.Die_5, "die_5", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Die_6, new AnimInfo(EnAnimState.Die_6, "die_6", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Die_7, new AnimInfo(EnAnimState.Die_7, "die_7", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Die_8, new AnimInfo(EnAnimState.Die_8, "die_8", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Drop, new AnimInfo(EnAnimState.Drop, "drop", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Attack_1, new AnimInfo(EnAnimState.Attack_1, "attack_1", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Attack_2, new AnimInfo(EnAnimState.Attack_2, "attack_2", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Attack_3, new AnimInfo(EnAnimState.Attack_3, "attack_3", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Attack_4, new AnimInfo(EnAnimState.Attack_4, "attack_4", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Block_1, new AnimInfo(EnAnimState.Block_1, "block_1", 1, WrapMode.Loop));
        dic_animInfo.Add(EnAnimState.Block_2, new AnimInfo(EnAnimState.Block_2, "block_2", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Block_3, new AnimInfo(EnAnimState.Block_3, "block_3", 1, WrapMode.Loop));
        dic_animInfo.Add(EnAnimState.Block_4, new AnimInfo(EnAnimState.Block_4, "block_4", 1, WrapMode.Loop));
        dic_animInfo.Add(EnAnimState.Block_5, new AnimInfo(EnAnimState.Block_5, "block_5", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Block_6, new AnimInfo(EnAnimState.Block_6, "block_6", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Block_7, new AnimInfo(EnAnimState.Block_7, "block_7", 1, WrapMode.Loop));
        dic_animInfo.Add(EnAnimState.Block_8, new AnimInfo(EnAnimState.Block_8, "block_8", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Block_9, new AnimInfo(EnAnimState.Block_9, "block_9", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Block_10, new AnimInfo(EnAnimState.Block_10, "block_10", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Beaten_1, new AnimInfo(EnAnimState.Beaten_1, "beaten_1", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Fly_1, new AnimInfo(EnAnimState.Fly_1, "fly_1", 1, WrapMode.Loop));
        dic_animInfo.Add(EnAnimState.Fly_2, new AnimInfo(EnAnimState.Fly_2, "fly_2", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Fly_3, new AnimInfo(EnAnimState.Fly_3, "fly_3", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Win_1, new AnimInfo(EnAnimState.Win_1, "win_1", 1, WrapMode.Once));
        dic_animInfo.Add(EnAnimState.Run_7, new AnimInfo(EnAnimState.Run_7, "run_7", 1, WrapMode.Once));

        // Must come after all Add calls, because it only configures clips for entries already in
        // the dictionary.
        InitAnimInfo();
    }

    /// <summary>
    /// Copies layer and wrap mode from each entry onto the matching AnimationState; entries whose
    /// name has no clip on this component are skipped, so a missing clip shows up only later as a
    /// failed play.
    /// </summary>
    protected virtual void InitAnimInfo()
    {
        if (null != animation)
        {
            foreach (KeyValuePair<EnAnimState, AnimInfo> item in dic_animInfo)
            {
                string str_name = item.Value.animName;
                int n_layer = item.Value.ainmLayer;
                WrapMode en_mode = item.Value.animMode;

                if (null != animation[str_name])
                {
                    animation[str_name].layer = n_layer;
                    animation[str_name].wrapMode = en_mode;
                }
            }
        }
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so callers that edit it change what this manager
    /// plays.
    /// </summary>
    public Dictionary<EnAnimState, AnimInfo> GetAnimDictionary()
    {
        return dic_animInfo;
    }


    /// <summary>
    /// Changes the stored wrap mode and applies it, together with the stored layer, to the clip at
    /// once; for example, setting Run to WrapMode.Once makes the next play of "run" stop after one
    /// pass.
    /// </summary>
    public void UpdateOneAnimMode(EnAnimState en_state, WrapMode en_mode)
    {
		if (dic_animInfo.ContainsKey(en_state))
		{
			AnimInfo info = dic_animInfo[en_state];
			if (null != info)
			{
				info.animMode = en_mode;
				dic_animInfo[en_state] = info;
				
				string str_name = info.animName;
				int n_layer = info.ainmLayer;
				WrapMode en_newMode = info.animMode;
				
				if (null != animation[str_name])
				{
					animation[str_name].layer = n_layer;
					animation[str_name].wrapMode = en_newMode;
				}
			}
		}
    }

    /// <summary>
    /// Only repoints the state to another clip name; layer and wrap mode are not applied to that
    /// clip here, so it keeps the settings it already had until UpdateOneAnimMode sets them.
    /// </summary>
    public void UpdateOneAnimName(EnAnimState en_state, string str_name)
    {
        if (dic_animInfo.ContainsKey(en_state))
        {
            AnimInfo info = dic_animInfo[en_state];
            if (null != info)
            {
                info.animName = str_name;
                dic_animInfo[en_state] = info;
            }
        }
    }

    /// <summary>
    /// False when there is no Animation component, the state is unregistered or the clip is
    /// missing, so false does not tell those cases apart from a clip that is simply idle.
    /// </summary>
    public bool IsPlaying(EnAnimState en_state)
    {
        bool b_playing = false;
        if (animation && dic_animInfo.ContainsKey(en_state))
        {
            AnimInfo info = dic_animInfo[en_state];
            string str_name = info.animName;
            if (null != animation[str_name])
            {
                b_playing = animation.IsPlaying(str_name);
            }
        }
        return b_playing;
    }

    /// <summary>
    /// Stopping first rewinds the clip, so the cross-fade starts it from the beginning even if it
    /// was already playing, where a plain CrossFade would let it continue; the virtual CrossFade is
    /// called, so a subclass override also runs here.
    /// </summary>
    public void StopAndCrossFade(EnAnimState en_state)
    {
        bool notPlayed = true;
        if (animation && dic_animInfo.ContainsKey(en_state))
        {
            AnimInfo info = dic_animInfo[en_state];
            string str_name = info.animName;
            if (null != animation[str_name])
            {
                animation.Stop(str_name);
				CrossFade(en_state);
                notPlayed = false;
            }
        }
        if (notPlayed)
        {
            Debug.Log("StopAndCrossFade can not work !");
        }

    }
	
	
	    /// <summary>
	    /// Stops only the clip of the given state, not whatever else is playing.
	    /// </summary>
	    public void StopCurrentAnim(EnAnimState en_state)
    {
        if (animation && dic_animInfo.ContainsKey(en_state))
        {
            AnimInfo info = dic_animInfo[en_state];
            string str_name = info.animName;
            if (null != animation[str_name])
            {
                animation.Stop(str_name);
            }
        }
    }

    /// <summary>
    /// Fades to the state's clip over Unity's default fade length and fades out other clips on the
    /// same layer; it does nothing, without a log, when the clip cannot be found.
    /// </summary>
    public virtual void CrossFade(EnAnimState en_state)
    {
        if (animation && dic_animInfo.ContainsKey(en_state))
        {
            AnimInfo info = dic_animInfo[en_state];
            string str_name = info.animName;
            if (null != animation[str_name])
            {
                animation.CrossFade(str_name);
            }
        }

    }


    /// <summary>
    /// Starts the clip at once without blending.
    /// </summary>
    public void Play(EnAnimState en_state, float timeScale_f = 0)
    {
        bool notPlayed = true;
        if (animation && dic_animInfo.ContainsKey(en_state))
        {
            AnimInfo info = dic_animInfo[en_state];
            string str_name = info.animName;
            if (null != animation[str_name])
            {
				// Speed changes only for values above 0.01, so the default of 0 leaves the clip at
				// its current speed; because the speed stays on the AnimationState, Play(Run,
				// 1.5f) followed by Play(Run) still runs at 1.5.
				if( timeScale_f > 0.01){
					animation[str_name].speed = timeScale_f;
				}
                animation.Play(str_name);
                notPlayed = false;
            }
        }
        if (notPlayed)
        {
            Debug.Log("Play can not work !");
        }
    }

    /// <summary>
    /// Cross-fades to the first state, then queues the second to start once all other animations
    /// finish, with no fade and at aniSpeed; either can be None to skip it, so (Jump, Run) plays
    /// the jump and then runs.
    /// </summary>
    public void CrossFadeQueue(EnAnimState en_frist = EnAnimState.None, EnAnimState en_second = EnAnimState.None, float aniSpeed = 1f)
    {
        bool notPlayed = true;
        if (animation)
        {
            if (en_frist != EnAnimState.None)
            {
                CrossFade(en_frist);
                // Counts as played as soon as a first state is given, since CrossFade reports
                // nothing back about whether the clip exists.
                notPlayed = false;
            }
            if (en_second != EnAnimState.None && dic_animInfo.ContainsKey(en_second))
            {
                AnimInfo info = dic_animInfo[en_second];
                string str_name = info.animName;             

                if (null != animation[str_name])
                {
                    // The speed is set on the state object that CrossFadeQueued returns for this
                    // queued play.
                    animation.CrossFadeQueued(str_name, 0, QueueMode.CompleteOthers).speed = aniSpeed;
                    notPlayed = false;
                }
            }
        }
        if (notPlayed)
        {
            Debug.Log("CrossFadeQueue1 can not work !");
        }
    }

	/// <summary>
	/// Works like CrossFadeQueue except that the first state starts with Play, so it cuts in at
	/// once instead of blending, and at its current speed because Play's speed argument stays at 0.
	/// </summary>
	public void PlayFadeQueue(EnAnimState en_frist = EnAnimState.None, EnAnimState en_second = EnAnimState.None, float aniSpeed = 1f)
	{
		bool notPlayed = true;
		if (animation)
		{
			if (en_frist != EnAnimState.None)
			{
				Play(en_frist);
				notPlayed = false;
			}
			if (en_second != EnAnimState.None && dic_animInfo.ContainsKey(en_second))
			{
				AnimInfo info = dic_animInfo[en_second];
				string str_name = info.animName;             
				
				if (null != animation[str_name])
				{
					animation.CrossFadeQueued(str_name, 0, QueueMode.CompleteOthers).speed = aniSpeed;
					notPlayed = false;
				}
			}
		}
		if (notPlayed)
		{
			Debug.Log("CrossFadeQueue1 can not work !");
		}
	}

    /// <summary>
    /// Chosen whenever the first argument is a float, this overload also sets the first clip's
    /// position: normTime is a fraction of the clip length, so 0.5 on a two-second clip jumps to
    /// one second. The position is set only when that clip was already playing; otherwise it is a
    /// plain cross-fade.
    /// </summary>
    public void CrossFadeQueue(float normTime, EnAnimState en_frist = EnAnimState.None, EnAnimState en_second = EnAnimState.None, float aniSpeed = 1)
    {
        bool notPlayed = true;
        if (animation)
        {
            if (en_frist != EnAnimState.None)
            {
                if (IsPlaying(en_frist))
                {
                    // IsPlaying returned true, so the entry and the clip exist and this lookup and
                    // the indexer below find them.
                    AnimInfo info = dic_animInfo[en_frist];
                    CrossFade(en_frist);
                    // Set after CrossFade so the jump applies to the clip being faded in.
                    animation[info.animName].normalizedTime = normTime;
                }
                else
                {
                    CrossFade(en_frist);
                }
                notPlayed = false;
            }
            if (en_second != EnAnimState.None && dic_animInfo.ContainsKey(en_second))
            {
                AnimInfo info = dic_animInfo[en_second];
                string str_name = info.animName;             

                if (null != animation[str_name])
                {
                    animation.CrossFadeQueued(str_name, 0, QueueMode.CompleteOthers).speed = aniSpeed;
                    notPlayed = false;
                }
            }
        }
        if (notPlayed)
        {
            Debug.Log("CrossFadeQueue2 can not work !");
        }
    }
}
