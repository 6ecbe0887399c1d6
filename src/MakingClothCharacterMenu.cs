/*
 * Shows which character is assigned to one cloth-making slot and whether that character is at
 * work. A linked pooling item comes first: its character is shown, the working icon follows
 * makingClothRemainTimeArr[index], and the tutorial arrow is hidden. Without one, a characterCode
 * above -1 shows that character without the working icon and asks for the arrow. Otherwise both
 * the menu and the arrow are hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class MakingClothCharacterMenu : MonoBehaviour
{
    public ClothManager clothManager;
    public MaterialManager materialManager;
    public int index;
    public int clothCode;
    public GameObject makingClothCharacterMenuObj;
    public Image characterImg;
    public Image makingCharacterImg;
    
    public CharacterPoolingItem characterPoolingItem;
    public int characterCode;
    
    public void Display()
    {
        if(characterPoolingItem!=null)
        {
            characterImg.sprite = clothManager.characterManager.characterInfo[characterPoolingItem.characterCode].characterSp;

            if (clothManager.makingClothRemainTimeArr[index] > 0)
            {
                makingCharacterImg.gameObject.SetActive(true);
            }
            else
            {
                makingCharacterImg.gameObject.SetActive(false);
            }
            DisplayTutorialArrow(false);
            makingClothCharacterMenuObj.SetActive(true);
        }
        else if(characterCode >-1)
        {
            characterImg.sprite = clothManager.characterManager.characterInfo[characterCode].characterSp;
            makingCharacterImg.gameObject.SetActive(false);
            makingClothCharacterMenuObj.SetActive(true);

            DisplayTutorialArrow(true);
        }
        else
        {
            DisplayTutorialArrow(false);
            makingClothCharacterMenuObj.SetActive(false);
        }
    }

    void DisplayTutorialArrow(bool bDisplay)
    {
        // The arrow can only show below user level 15; from level 15 on it stays hidden whatever
        // is passed in.
        if (clothManager.saveLoad.main.UserLv<15)
        {
            clothManager.tutorialArrow[index].gameObject.SetActive(bDisplay);
        }
        else
        {
            clothManager.tutorialArrow[index].gameObject.SetActive(false);
        }
    }
}
