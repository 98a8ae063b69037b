/*
 * Drives one character model in the character selection views. While the big view's grid is
 * moving, the model plays a run clip and turns sideways; otherwise it cycles idle clips and plays
 * voice lines. Movement is detected by comparing viewBig's x with the value stored on the previous
 * frame. Small-view copies pick random idle clips, while big-view copies step through a fixed
 * six-step order and only voice the character centered in the UICenterOnChild grid. Start uses
 * index to pick the two voice names.
 */
using UnityEngine;
using System.Collections;

public class CharacterValue : MonoBehaviour {

    public int index;                                   // 人物的 index 值
    public bool isSmallView;                            // 是否为小视图

	private Transform obj;
	private int rangeNum;
	private GameObject viewBig;
	private GameObject viewSmall;
	private float xTemp;
	
	private Transform pR;
	
	private string standby;            // 点评
	private string stand_2;            // 低沉
	private string run;                // 跑
	private string stand;              // 高昂
	private float smallLocalScale = 1;
	
	// 音效的值
	private string m_strStandBySound;
	private string m_strStandSound;
	
	private string centerObj;
	private UICenterOnChild uiChi;
	private int orderNum = 0;

    // positionPara
    private Vector3 nPos;
    private Quaternion rota;

	void Awake() {
		// Gravity is switched off on playerRigid's rigidbody, so physics does not pull the
		// displayed model down.
		pR = transform.FindChild ("playerRigid");
		pR.transform.rigidbody.useGravity = false;
	}

	void Start () {
		uiChi = GameObject.Find ("CharacterView(Big)/UIGrid").GetComponent<UICenterOnChild>();

		standby = "standby";
		stand = "stand";
		run = "run";
		stand_2 = "stand_2";
        // The scale change waits one frame in smallViewAA, and isSmall applies smallLocalScale
        // only to small-view copies.
        StartCoroutine("smallViewAA");

		// 抓取 viewBig object<obj>
		viewBig = GameObject.Find("CharacterView(Big)");
		// xTemp holds the big view's last x, which Update compares against to detect scrolling.
		xTemp = viewBig.transform.position.x;

        obj = this.transform.Find("playerRigid/playerBody");
        obj.gameObject.GetComponent<CapsuleCollider>().enabled = false;
		
		rangeNum = 1;

        // Index values 0 to 8 map to a greeting (_hi) voice name and an action voice name; any
        // other index leaves both names null.
        switch (index) {
        case 0: m_strStandSound = "voice_qunae_hi"; m_strStandBySound = "voice_qunae_action"; break;
        case 1: m_strStandSound = "voice_feixingyuan_hi"; m_strStandBySound = "voice_feixingyuan_action"; break;
        case 2: m_strStandSound = "voice_malie_hi"; m_strStandBySound = "voice_malie_action"; break;
        case 3: m_strStandSound = "voice_haidao_hi"; m_strStandBySound = "voice_haidao_action"; break;
        case 4: m_strStandSound = "voice_naexia_hi"; m_strStandBySound = "voice_naexia_action"; break;
        case 5: m_strStandSound = "voice_qiaoba_hi"; m_strStandBySound = "voice_qiaoba_action"; break;
        case 6: m_strStandSound = "voice_yindian_hi"; m_strStandBySound = "voice_yindian_action"; break;
        case 7: m_strStandSound = "voice_naechaoren_hi"; m_strStandBySound = "voice_naechaoren_action"; break;
        case 8: m_strStandSound = "voice_duizhang_hi"; m_strStandBySound = "voice_duizhang_action"; break;
        default: break;
        }

    }

    private void isSmall() {
        if (this.isSmallView) {
            this.transform.localScale = new Vector3(smallLocalScale, smallLocalScale, smallLocalScale);
        }
    }
	//更新输入
	void Update () {
        // Any change in the big view's x counts as scrolling. The model runs on that frame and the
        // new x is stored, so idle resumes on the first frame without movement.
        if (xTemp != viewBig.transform.position.x) {
            onRun();
            xTemp = viewBig.transform.position.x;
            rangeNum = 10;
		}
		else if(this.isSmallView) onIdle();
		else onIdle_Order();

	}
	
	IEnumerator smallViewAA() {
		yield return null;
		isSmall();
        StopCoroutine("smallViewAA");
	}

	/// <summary>
	/// Steps through stand_2, stand, standby, and then stand_2 three times, advancing only once the
	/// current clip has finished. The stand and standby steps queue a voice 0.2 seconds later when
	/// this object is the grid's centered child.
	/// </summary>
	void onIdle_Order() {
        characterLookAt(0, 0, -1000);
		if(!obj.animation.isPlaying) {
			switch(orderNum) {

            case 0:
				obj.animation.CrossFade(stand_2);
				orderNum = 1;
				break;
			case 1:
				obj.animation.CrossFade(stand);
				centerObj = uiChi.centeredObject.name;
				if(centerObj == name && !IsInvoking("OnPlayStandSound")) 
                        Invoke("OnPlayStandSound", 0.2f);
				orderNum = 2;
				break;
			case 2:
				obj.animation.CrossFade(standby);
				centerObj = uiChi.centeredObject.name;
				if(centerObj == name && !IsInvoking("OnPlayStandSound")) 
                        Invoke("OnPlayStandBySound", 0.2f);
				orderNum = 3;
				break;
			case 3:
				obj.animation.CrossFade(stand_2);
				orderNum = 4;
				break;
			case 4:
				obj.animation.CrossFade(stand_2);
				orderNum = 5;
				break;
			case 5:
				obj.animation.CrossFade(stand_2);
				orderNum = 0;
				break;
			default:
				break;
			}
		}
	}

	void onIdle() {
		characterLookAt(0, 0, -1000);
		if(!obj.animation.isPlaying) {
			// Random.Range with ints excludes the upper bound, so rangeNum is 0, 1 or 2, picking
			// standby, stand or stand_2 with equal chance.
			rangeNum = Random.Range(0, 3);
			if(rangeNum == 0)
				obj.animation.CrossFade(standby);
			else if(rangeNum == 1)
				obj.animation.CrossFadeQueued(stand);
			else 
				obj.animation.CrossFadeQueued(stand_2);
		}
	}

    // animation-component
    void OnPlayAnimSound(int n_Num) {
        // Voices only in the big view, and only for the character whose index matches the index
        // selected through ScrollBarButton. A value of 0 plays the action voice; any other value
        // plays the greeting.
        if (!this.isSmallView) {
            if (ScrollBarButton.index == this.index) {
                if (n_Num == 0) {
                    // 动作 声音
                    Sound.getInstance().Play(m_strStandBySound, 1, false, true);

                } else {
                    // 宣誓 声音
                    Sound.getInstance().Play(m_strStandSound, 1, false, true);

                }
            }
        }
    }
    //停留的声音
    void OnPlayStandSound()
    {
        Sound.getInstance().Play(m_strStandSound,1, false, true);
    }
    //动作的声音
    void OnPlayStandBySound()
    {
        Sound.getInstance().Play(m_strStandBySound, 1.0f, false, true);
    }

	void onRun() {
		// Turns toward -x when the view moved left since the last frame and toward +x when it
		// moved right, using a target 1000 units off to the side.
		if(viewBig.transform.position.x < xTemp)
			characterLookAt(-1000, 0, 0);
		else if(viewBig.transform.position.x > xTemp)
			characterLookAt(1000,0,0);
		obj.animation.CrossFade(run);
	}

    //看到他的方向 相对应的位置
	void characterLookAt(float xx, float yy, float zz) {

		// The rotation is eased with Slerp at a fraction of 6*Time.deltaTime, e.g. about 0.1 at 60
		// fps, so each turn is spread over several frames.
		nPos = obj.transform.position;
		nPos.x = nPos.x + xx;
		nPos.y = nPos.y + yy;
		nPos.z = nPos.z + zz;
		rota = Quaternion.LookRotation(nPos);		
		obj.transform.rotation = Quaternion.Slerp(obj.transform.rotation, rota, 6*Time.deltaTime);

	}
}
