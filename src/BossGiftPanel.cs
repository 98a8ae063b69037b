/*
 * Rolls one boss reward through GameGiftControl and adds it to the player's data straight away in
 * Awake. It then shows the reward's icon and count with a scale-in tween. When the tween finishes,
 * or at once if the roll matched no case, a 3-second Invoke closes the panel through UIManager.
 * The reward is therefore granted before, and whether or not, the player sees it.
 */
using UnityEngine;

public class BossGiftPanel : PanelBase
{
    void Awake()
    {
        // The roll and the grant both happen in Awake, so they take effect as soon as the panel is
        // created.
        GameGiftType en_giftType = GameGiftControl.GetInstance().GetBossRandGameGift();
        string str_iconName = null;
        int n_itemCount = 0;

        switch (en_giftType)
        {
            case GameGiftType.Diamond_1:
                str_iconName = "lb_zuanshi";
                n_itemCount = 1;
                DataManager.instance.dataAI.diamond += n_itemCount;
                break;
            case GameGiftType.Star_200:
                str_iconName = "lb_xing";
                n_itemCount = 200;
                DataManager.instance.dataAI.star += n_itemCount;
                break;
            case GameGiftType.Cart_2:
                str_iconName = "lb_kapai";
                n_itemCount = 2;
                DataManager.instance.dataAI.m_nCartCount += n_itemCount;
                break;
            case GameGiftType.Cart_3:
                str_iconName = "lb_kapai";
                n_itemCount = 3;
                DataManager.instance.dataAI.m_nCartCount += n_itemCount;
                break;
            case GameGiftType.Cart_5:
                str_iconName = "lb_kapai";
                n_itemCount = 5;
                DataManager.instance.dataAI.m_nCartCount += n_itemCount;
                break;
            case GameGiftType.Star_300:
                str_iconName = "lb_xing";
                n_itemCount = 300;
                DataManager.instance.dataAI.star += n_itemCount;
                break;
        }

        // str_iconName stays null only when the rolled type matches none of the six cases, such as
        // Nont. In that case no sprite, label or tween is touched and the close timer starts
        // directly.
        if (str_iconName != null)
        {
            UISprite spr_icon = transform.Find("Spr_bg/Spr_icon").GetComponent<UISprite>();
            spr_icon.spriteName = str_iconName;
            if ("lb_kapai" == str_iconName)
            {
                // Card sprites are forced to 100x100, while diamond and star sprites keep the size
                // already on the widget.
                spr_icon.SetDimensions(100, 100);
            }

            UILabel lab_count = transform.Find("Spr_bg/Spr_icon/Lab_count").GetComponent<UILabel>();
            lab_count.text = string.Format("{0}", n_itemCount);

            TweenScale tween_bg = transform.Find("Spr_bg").GetComponent<TweenScale>();
            // OnItweenFinish is the tween's finish callback, so the 3-second close countdown
            // starts only after the scale animation ends.
            tween_bg.AddOnFinished(OnItweenFinish);
            tween_bg.enabled = true;
            tween_bg.PlayForward();
        }
        else
        {
            OnItweenFinish();
        }
        Sound.getInstance().Play("voice_naezhi");
    }

    void OnItweenFinish()
    {
        // OnCloseView is called by its name as a string, so renaming that method would stop the
        // panel from closing without any compile error.
        Invoke("OnCloseView", 3.0f);
    }

    void OnCloseView()
    {
        UIManager.getInstance().activePanel("BossGiftPanel", false);
    }

}
