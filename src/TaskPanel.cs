/*
 * Task panel that builds six daily quest rows into a scroll grid and switches between the task and
 * achievement tabs. Start shows the count of finished achievements on a badge, creates the rows
 * and fills the task count label. UpdateFinishCountShow is public so TaskItem can refresh the
 * count after a claim.
 */
using UnityEngine;
using Schemas;

public class TaskPanel : PanelBase
{
    UIButton achievementBtn;
    UIButton taskBtn;

    Transform grid;
    public static TaskPanel instance;
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        grid = transform.Find("TaskContent/ScrollView/ScrollGrid");

        int count = DataManager.instance.GetFinishedAchieve();

        UILabel num = transform.Find("UIViewBox/SprBrid/AchieButton/Sprite/AchieNum").GetComponent<UILabel>();
        num.text = count.ToString();
        // A count of zero or less hides the badge sprite, which is the label's parent.
        if (count <= 0)
        {
            num.gameObject.transform.parent.gameObject.SetActive(false);
        }


        updateTask();
        UpdateFinishCountShow();

        achievementBtn = transform.Find("UIViewBox/SprBrid/AchieButton").GetComponent<UIButton>();
        EventDelegate.Add(achievementBtn.onClick, onAchievementBtnCallBack);

        taskBtn = transform.Find("UIViewBox/SprBrid/TaskButton").GetComponent<UIButton>();
        EventDelegate.Add(taskBtn.onClick, onTaskBtnCallBack);


    }

    public void UpdateFinishCountShow()
    {

        // The shown number adds finished tasks and received tasks; MoneyPanel's quest display is
        // refreshed with it.
        int count = DataManager.instance.GetFinishedTask() + DataManager.instance.GetRecievedTask();
        transform.FindChild("TaskContent/LabPerc").GetComponent<UILabel>().text = count.ToString();
        MoneyPanel.instance.UpdateQuestShow();
    }
    

    void onAchievementBtnCallBack()
    {
        if (CharacterListPanel.accessName != "AchievementPanel")
        {
            UIManager.getInstance().activePanel(CharacterListPanel.accessName, false, false);
            UIManager.getInstance().activePanel("AchievementPanel", true, false);
            CharacterListPanel.accessName = "AchievementPanel";
        }

        Sound.getInstance().Play("voice_click", 1f, false, true); 
    }
    void onTaskBtnCallBack()
    {
        if (CharacterListPanel.accessName != "TaskPanel")
        {
            UIManager.getInstance().activePanel(CharacterListPanel.accessName, false, false);
            UIManager.getInstance().activePanel("TaskPanel", true, false);
            CharacterListPanel.accessName = "TaskPanel";
        }

        Sound.getInstance().Play("voice_click", 1f, false, true);
    }


    /// <summary>
    /// 更新任务项；
    /// </summary>
    public void updateTask()
    {
        // Six rows, matching the six entries of TaskItem's reward arrays.
        for (int i = 0; i < 6; i++)
        {
            createAchievementItem(i);
        }
    }


    void createAchievementItem(int n_index)
    {
        string str_itemName = "TaskItem";
        // Rows are set up in the load callback, which parents them to grid, so grid must be found
        // before updateTask runs. Each call captures its own n_index.
        ResourceHelper.Instantiate(str_itemName, "Panel/" + str_itemName, delegate(string name, Object obj)
            {
                GameObject clone = Instantiate(obj) as GameObject;
                clone.transform.name = str_itemName + n_index;
                clone.transform.parent = grid;
                clone.transform.localScale = new Vector3(1f, 1f, 1f);
                var tranItem = clone.transform.Find("TaskSprite");
                // Rows are spaced 85 units apart from -140, so index 0 sits at -140 and index 5 at
                // 285.
                tranItem.localPosition = new Vector3(0f, n_index *85 - 140, 10f);
                // The TaskItem goes on the TaskSprite child, not the clone root, and achID is set
                // right after AddComponent, before that component's Start runs.
                tranItem.gameObject.AddComponent<TaskItem>().achID = n_index;
            },
	       true
            );

    }
}
