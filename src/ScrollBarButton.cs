/*
 * Left and right scroll buttons for the character list, told apart by GameObject name. Each click
 * reads the index of the character centered in the small-view grid and moves it by one, clamped to
 * 0..Count-1. The result is stored in the static index that CharacterValue reads, and the grid is
 * centered on the child named after that character's model.
 */
using UnityEngine;

public class ScrollBarButton : MonoBehaviour {
    public static int index = 0;
    public CharacterListPanel characterListPanel;           // 组件

    private UICenterOnChild uiGrid;

    private UICenterOnChild uiGrid_Small;
    void Start() {
        uiGrid = characterListPanel.transform.Find("ButtonSprite/CharacterView(Small)/UIGrid").GetComponent<UICenterOnChild>();
    }

    private void OnClick() {
        Sound.getInstance().Play("voice_click", 1f, false, true);
        index = uiGrid.centeredObject.transform.GetComponent<CharacterValue>().index;
        switch(gameObject.name) {
        case "ScrollButton(Left)":
            index--;
            // E.g. with 9 characters, Right at index 8 stays at 8 and Left at index 0 stays at 0.
            if (index <= 0) index = 0;
            moveCharacterList();
            break;
        case "ScrollButton(Right)":
            index++;
            if(index > characterListPanel.characterArr.Count - 1) index = characterListPanel.characterArr.Count - 1;
            moveCharacterList();
            break;
        }
    }
    
    private void moveCharacterList() {
        // 只改变 CharaterList.SelectCharacetr
        string name = characterListPanel.characterArr[index].characterConfigData.model;
        // The grid child is found by model name, so each child must be named after its character's
        // model.
        uiGrid.CenterOn(uiGrid.transform.Find(name).GetComponent<Transform>().transform);
    }
}
