/*
 * Loading screen that shows a random background from a numbered series of images, and lets loaders
 * report progress through the static instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartLoadingPanel : PanelBase
{
    UISlider progress;
    UITexture bg;

    List<Texture2D> picArray = new List<Texture2D>();//第一张交界面图片到完结图片顺序排序；
    public static StartLoadingPanel instance;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        progress = transform.Find("LoadingBg").GetComponent<UISlider>();
        bg = transform.Find("Background").GetComponent<UITexture>();
        setBackground();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void addPicArray()
    {
        // Loads BJ_0, BJ_1 and so on in order and stops at the first missing index, so a gap ends
        // the series; at most 99 images are taken.
        for (int i = 0; i < 99; i++)
        {
            string str_path = "ui/loading/" + "BJ_" + i;
            if (ResourceHelper.Load(str_path, "jpg") !=null)
            {
                picArray.Add(ResourceHelper.Load(str_path, "jpg") as Texture2D);
            }
            else
            {
                break;
            }

        }
    }

    void setBackground()
    {
        addPicArray();
        int picArrayCount = picArray.Count;
        if (picArrayCount < 1)
        {
            // If no image is found, the background keeps the texture the prefab set.
            return;
        }

        int randomNum = Random.Range(0, picArrayCount);
        bg.mainTexture = picArray[randomNum];

    }

    public void ShowLoadingProgress(int index, float sum, string name = "")
    {
        if (progress == null)
        {
            Debug.Log("progress：为空");
            return;
        }

        // Progress is index over sum, so 3 of 12 gives 0.25; sum is a float, so the division does
        // not truncate.
        progress.value = (index) / (sum);
        setChildLabelText(transform, "Label", name);

    }


}
