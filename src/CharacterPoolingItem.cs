/*
 * Shows one character in a six-row list. Set loads the character's sprite, Display puts the item
 * in a row or moves it aside, and a click opens the character popup for the matching
 * worn-character entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterPoolingItem : MonoBehaviour {
    public CharacterManager characterManager;
    public MaterialManager materialManager;
    
    public int index;
    public int characterCode;

    public Image characterImg;
    public Button characterBt;
    
    /// <summary>
    /// Row y positions for indexes 0 to 5, each 120 below the last; for example, index 2 sits at y
    /// 210.
    /// </summary>
    float[] positionY = new float[] { 450f, 330f, 210f, 90, -30f, -150f};

    public void Set()
    {
        // A characterCode of -1 marks an empty slot, so its image keeps whatever sprite it last
        // had.
        if (characterCode != -1)
        {
            characterImg.sprite = characterManager.characterInfo[characterCode].characterSp;
        }
    }

    public void Display()
    {
        if (index <= 5)
        {
            this.transform.localPosition = new Vector2(-250f, positionY[index]);
            characterBt.interactable = true;
        }
        else
        {
            // Indexes above 5 have no row, so the item is moved to x -600 and its button is
            // disabled.
            this.transform.localPosition = new Vector2(-600, 0);
            characterBt.interactable = false;
        }
    }

    // 착용중인 캐릭터 리스트 하나를 선택 하는것
    public void ClickCharacterPoolingItem()
    {
        for (int i = 0; i < characterManager.wearinManager.wearingCharacterMenuList.Count; i++)
        {
            // The popup is opened with the position in the worn list, not with the character code;
            // if nothing matches, nothing opens.
            if (characterManager.wearinManager.wearingCharacterMenuList[i].characterCode == characterCode)
            {
                characterManager.OpenCharacterManagerPopup(i);
            }
        }
    }


}
