/*
 * Chains pickup sounds into a combo: each PlayStarSound within 0.5 seconds of the last plays the
 * next numbered variant, 1 to 6 and then 1 again. Once half a second passes with no pickup, Update
 * sets the index to 0, so the next sound restarts at 1. Start disables the component, so the combo
 * never expires until Enable(true) is called.
 */
using UnityEngine;

public class StarMgr : MonoBehaviour
{
    private static StarMgr Instance;

    private float comboStartTime;
    private int starSoundIndex = 1;
    private float comboDuration = .5f;

    public int StarSoundIndex
    {
        get
        {
            return starSoundIndex;
        }
        private set
        {
            starSoundIndex = value;
            if (starSoundIndex > 6)
            {
                starSoundIndex = 1;
            }
            else if (starSoundIndex < 1)
            {
                starSoundIndex = 0;
            }
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        Enable(false);
    }

    public static StarMgr GetInstance()
    {
        return Instance;
    }

    private void Update()
    {
        MonitorStarCombo();
    }

    private void MonitorStarCombo()
    {
        if(starSoundIndex == 0)
        {
            return;
        }

        comboDuration -= Time.deltaTime;
        if (comboDuration <= 0)
        {
            starSoundIndex = 0;
        }
    }

    public void PlayStarSound(string name)
    {
        comboDuration = .5f;
        StarSoundIndex++;
        string soundName = name + StarSoundIndex;
        Sound.getInstance().Play(soundName, .8f, false, true);
    }

    public void Clear()
    {
        Instance = null;
    }

    public void Enable(bool active)
    {
        this.enabled = active;
    }
}
