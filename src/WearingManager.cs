/*
 * Drives a clothing popup made of character menu entries, a fixed grid of cloth inventory entries
 * mirrored from ClothManager's inventory, three worn-cloth slots and a stats text panel. Setting
 * builds the grid and copies each ClothManager inventory record into it by the same index, then
 * opens the popup, selects the first menu entry and closes it. selectCharacterNum is the shared
 * selection state, with -1 meaning none, and equip and cancel calls do nothing without a
 * selection. Equipping or cancelling writes through ClothManager and CharacterManager, then
 * refreshes the cached display array, the character image, the slot icon and the stats text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity.Examples;

public class WearingManager : MonoBehaviour
{
    [Header("Scripts")]
    public SaveLoad saveLoad;
    public CharacterManager characterManager;
    public ClothManager clothManager;

    [Header("PopupObj")]
    public GameObject wearingPopupObj;

    public CharacterSetting_Canvas characterImgs;

    [Header("characterMenu")]
    public GameObject characterMenuPrefab;
    public GridLayoutGroup characterMenuGrid;
    public GameObject selectCharacterFrame;
    public GameObject clothInventoryPrefab;
    public GridLayoutGroup clothInventoryGrid;

    [Header("CharacterInfo")]
    public Slider characterExpSlider;
    public Text characterNameTx;
    public Text characterLvTx;
    public Text characterEffectTx;
    public Text characterExpTx;

    [Header("CharacterDisplay")]
    private int[] characterDisplayInfo = new int[7];
    public List<WearingCharacterMenuItem> wearingCharacterMenuList = new List<WearingCharacterMenuItem>();
    /// <summary>
    /// Holds the character code of the selection, not its menu index; -1 means no selection, and
    /// the info, cancel and equip methods check it before indexing characterInfo.
    /// </summary>
    private int selectCharacterNum = -1;

    [Header("wearingClothInfo")]
    public WearClothItem[] wearClothInfo = new WearClothItem[3];

    [Header("clothInventory")]
    public Toggle[] wearingClothMenuToggle = new Toggle[3];

    /// <summary>
    /// Entry i of this grid mirrors entry i of clothManager.inventoryClothItemArr, which
    /// AddWearingClothInventory relies on when copying records.
    /// </summary>
    public WearingClothMenuItem[] wearingClothInventoryArr = new WearingClothMenuItem[200];

    public void Ini()
    {
        // Marks every worn slot empty; DisplayWearClothInfo treats any code below 0 as empty.
        for (int i = 0; i < wearClothInfo.Length; i++)
        {
            wearClothInfo[i].code = -1;
        }
    }

    public void Setting()
    {
        // The grid is instantiated first because AddWearingClothInventory writes into the
        // components it creates.
        CreateClothInventory();

        for (int i = 0; i < wearingClothInventoryArr.Length; i++)
        {
            AddWearingClothInventory(i);
        }

        // Opening with -1 clears the worn slots and the selection, then ClickCharacter(0) selects
        // the first menu entry, which needs at least one created entry; the popup is hidden again
        // afterwards, already filled for the next open.
        OpenWearingPopupObj(-1);
        ClickCharacter(0);
        CloseWearingPopupObj();
    }

    public void OpenWearingPopupObj(int characterCode)
    {
        // A code of -1 clears the slots and selection; any other code loads that character's worn
        // cloths and selects it before the menu entries are redrawn.
        WearingCharacterMenuIni(characterCode);

        for (int i = 0; i < wearingCharacterMenuList.Count; i++)
        {
            wearingCharacterMenuList[i].Display();
        }
        
        // Applies the filter for cloth type 0, which only has an effect if that tab's toggle is
        // on.
        WearingClothMenuToggle(0);
        CharacterInfoText();
        wearingPopupObj.SetActive(true);
    }

    public void CloseWearingPopupObj()
    {
        wearingPopupObj.SetActive(false);
    }

    public void WearingClothMenuToggle(int num)
    {
        int clothCode = -1;
        int newnum = 0;
        // Nothing happens unless toggle num is on, so a call for an unchecked tab leaves the grid
        // as it was.
        if (wearingClothMenuToggle[num].isOn)
        {
            for (int i = 0; i < wearingClothInventoryArr.Length; i++)
            {
                clothCode = wearingClothInventoryArr[i].clothCode;
                if (clothCode > -1)
                {
                    if (clothManager.clothItemInfo[clothCode].clothType == num)
                    {
                        // Matching entries move to the front in array order: if entries 3 and 7
                        // hold cloths of type num, entry 3 becomes sibling 0 and entry 7 sibling
                        // 1, while all other entries are hidden.
                        wearingClothInventoryArr[i].transform.SetSiblingIndex(newnum);
                        newnum++;
                        wearingClothInventoryArr[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        wearingClothInventoryArr[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    // A clothCode of -1 marks an empty inventory entry, which is always hidden.
                    wearingClothInventoryArr[i].gameObject.SetActive(false);
                }
            }
        }
    }

    private void CharacterInfoText()
    {
        // Without a selection, the else branch blanks the name, level, exp text and bar and writes
        // the effect labels with no values.
        if (selectCharacterNum > -1)
        {
            characterNameTx.text = characterManager.characterInfo[selectCharacterNum].name;
            characterLvTx.text = "Lv." + characterManager.characterInfo[selectCharacterNum].lv;
            // The fill ratio is current exp over the threshold stored in expArr for the current
            // level.
            characterExpSlider.value = (float)(characterManager.characterInfo[selectCharacterNum].exp / characterManager.characterInfo[selectCharacterNum].expArr[characterManager.characterInfo[selectCharacterNum].lv]);
            characterExpTx.text = saveLoad.calculator.ChangeNumber(characterManager.characterInfo[selectCharacterNum].exp) + "/" + saveLoad.calculator.ChangeNumber(characterManager.characterInfo[selectCharacterNum].expArr[characterManager.characterInfo[selectCharacterNum].lv]);

            // Each line shows a making or sales effect as a whole-number percentage, followed by
            // the summed effect of worn cloths; an effect of 0.25 prints as 25 and a cloth total
            // of 0.1 as (+10%).
            characterEffectTx.text = "실/천/가죽 생산 : " + (characterManager.CharacterEffect_Making(selectCharacterNum, (int)jobNumClass.jobNum.Tailoring) * 100f).ToString("F0") + "(+" + (characterManager.characterInfo[selectCharacterNum].TotalClothEffect() * 100f).ToString("F0") + "%)" + "\n" 
                                   + "단추/레이스/비즈 생산 : " + (characterManager.CharacterEffect_Making(selectCharacterNum, (int)jobNumClass.jobNum.Button_Lace_Bead) * 100f).ToString("F0") + "(+" + (characterManager.characterInfo[selectCharacterNum].TotalClothEffect() * 100f).ToString("F0") + "%)" + "\n"
                                   + "옷 제작 : " + (characterManager.CharacterEffect_Making(selectCharacterNum, (int)jobNumClass.jobNum.Clothes_Making) * 100f).ToString("F0") + "(+" + (characterManager.characterInfo[selectCharacterNum].TotalClothEffect() * 100f).ToString("F0") + "%)" + "\n"
                                   + "옷 판매 : " + (characterManager.CharacterEffect_Sales(selectCharacterNum) * 100f).ToString("F0") + "(+" + (characterManager.characterInfo[selectCharacterNum].TotalClothEffect() * 100f).ToString("F0") + "%)" + "\n";

            // The exp bonus line is appended only when worn cloths give a positive exp effect.
            if(characterManager.characterInfo[selectCharacterNum].TotalClothExpEffect() > 0)
            {
                characterEffectTx.text += "경험치 보너스 : " + (characterManager.characterInfo[selectCharacterNum].TotalClothExpEffect() * 100f).ToString("F0") + "%" + "\n";
            }
            else
            {
                characterEffectTx.text += "";
            }
        }
        else
        {
            characterNameTx.text = "";
            characterLvTx.text = "Lv. ";
            characterExpSlider.value = 0f;
            characterExpTx.text = "";
            characterEffectTx.text = "실/천/가죽 생산 : " + "\n"
                                   + "단추/레이스/비즈 생산 : " + "\n"
                                   + "옷 제작 : " + "\n"
                                   + "옷 판매 : " + "\n"
                                   + "경험치 보너스 : " + "\n";
        }
    }

    public void CancelWearingCloth(int num)
    {
        // num is a cloth type index (Top, Pants or Shoes); nothing changes when no character is
        // selected.
        if (selectCharacterNum > -1)
        {
            wearClothInfo[num].code = -1;

            if(num == (int)ClothManager.clothTypeClass.clothType.Top)
            {
                clothManager.SetCharacterTopCode(selectCharacterNum, -1);
            }
            else if (num == (int)ClothManager.clothTypeClass.clothType.Pants)
            {
                clothManager.SetCharacterPantsCode(selectCharacterNum, -1);
            }
            else if (num == (int)ClothManager.clothTypeClass.clothType.Shoes)
            {
                clothManager.SetCharacterShoesCode(selectCharacterNum, -1);
            }

            // Frees the inventory entry recorded for this type by resetting its character code;
            // this must run before inventoryIndex is cleared on the next line, since that index is
            // the only link to the entry.
            clothManager.SetClothInventoryCharacterCode(characterManager.characterInfo[selectCharacterNum].inventoryIndex[num], -1);
            characterManager.characterInfo[selectCharacterNum].inventoryIndex[num] = -1;
            characterManager.characterInfo[selectCharacterNum].clothEffectsArr[num] = 0f;
            characterManager.characterInfo[selectCharacterNum].clothExpEffectArr[num] = 0f;

            // Stats are recomputed after the effects are zeroed, and the display array is fetched
            // again so CharacterImg_Cloth draws the character without the removed cloth.
            characterManager.CharacterAbilityValue(selectCharacterNum);
            characterDisplayInfo = characterManager.CharacterDisplayInfo(selectCharacterNum);
            CharacterImg_Cloth();
            characterImgs.Apply();
            DisplayWearClothInfo(num);
            CharacterInfoText();
        }
    }

    private void DisplayWearClothInfo(int num)
    {
        if (wearClothInfo[num].code > -1)
        {
            // A worn code takes its background from ClothImgBgSprite and its icon from
            // clothItemInfo; SetNativeSize resizes the icon to its sprite's pixel size.
            wearClothInfo[num].clothImgBg.sprite = clothManager.ClothImgBgSprite(wearClothInfo[num].code);
            wearClothInfo[num].clothImg.sprite = clothManager.clothItemInfo[wearClothInfo[num].code].clothSp;
            wearClothInfo[num].clothImg.SetNativeSize();
            wearClothInfo[num].clothImgBg.gameObject.SetActive(true);
        }
        else
        {
            wearClothInfo[num].clothImg.sprite = null;
            // An empty slot gets the background for code -1 and is hidden.
            wearClothInfo[num].clothImgBg.sprite = clothManager.ClothImgBgSprite(-1);
            wearClothInfo[num].clothImgBg.gameObject.SetActive(false);
        }
    }

    private void DisplayCharacterImg()
    {
        if (selectCharacterNum > -1)
        {
            // Eyes, hair and their colors come from the refreshed display array, and Apply runs
            // once after all selections, clothes included.
            characterDisplayInfo = characterManager.CharacterDisplayInfo(selectCharacterNum);
            characterImgs.SelectEyes(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Eyes]);
            characterImgs.SelectEyesColor(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Eyes_Color]);
            characterImgs.SelectHair(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Hair]);
            characterImgs.SelectHairColor(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Hair_Color]);
            CharacterImg_Cloth();
            characterImgs.gameObject.SetActive(true);
            characterImgs.Apply();

            for (int i = 0; i < wearClothInfo.Length; i++)
            {
                // Reads three consecutive display entries starting at Cloth_Top; display values
                // are offset by one, so 0 becomes -1 (empty) and 5 becomes cloth code 4.
                wearClothInfo[i].code = characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Cloth_Top + i] - 1;
                DisplayWearClothInfo(i);
            }
        }
        else
        {
            characterImgs.gameObject.SetActive(false);
        }
    }

    private void CharacterImg_Cloth()
    {
        // Uses the cached characterDisplayInfo, so it shows whatever was fetched last.
        characterImgs.SelectClothes_Top(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Cloth_Top]);
        characterImgs.SelectClothes_Pants(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Cloth_Pants]);
        characterImgs.SelectClothes_Shoes(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Cloth_Shoes]);
    }

    private void WearingClothText(int num)
    {
        Debug.Log("착용 옷 정보");
    }

    public void CreateWearingCharacterMenu(int characterCode)
    {
        GameObject obj = Instantiate(characterMenuPrefab, characterMenuGrid.transform);
        // Resets the new instance's scale to 1 after parenting it under the grid.
        obj.transform.localScale = new Vector2(1, 1);
        wearingCharacterMenuList.Add(obj.GetComponent<WearingCharacterMenuItem>());
        // The entry's num is its position in wearingCharacterMenuList, which is the index
        // ClickCharacter expects.
        int num = wearingCharacterMenuList.Count - 1;
        wearingCharacterMenuList[num].wearingManager = this;
        wearingCharacterMenuList[num].num = num;
        wearingCharacterMenuList[num].characterManager = characterManager;
        wearingCharacterMenuList[num].characterCode = characterCode;

        wearingCharacterMenuList[num].Display();
    }

    private void WearingCharacterMenuIni(int characterCode)
    {
        if (characterCode > -1)
        {
            Debug.Log("wearing = " + characterCode);
            // Character records store cloth codes offset by one, so subtracting 1 turns 0 into -1
            // (nothing worn).
            wearClothInfo[(int)ClothManager.clothTypeClass.clothType.Top].code = characterManager.characterInfo[characterCode].topCode - 1;
            wearClothInfo[(int)ClothManager.clothTypeClass.clothType.Pants].code = characterManager.characterInfo[characterCode].pantsCode - 1;
            wearClothInfo[(int)ClothManager.clothTypeClass.clothType.Shoes].code = characterManager.characterInfo[characterCode].shoesCode - 1;

            for (int i = 0; i < wearClothInfo.Length; i++)
            {
                DisplayWearClothInfo(i);
            }

            // characterCode is passed on as the menu list index that ClickCharacter reads.
            ClickCharacter(characterCode);
        }
        else
        {
            for (int i = 0; i < wearClothInfo.Length; i++)
            {
                wearClothInfo[i].code = -1;
                DisplayWearClothInfo(i);
            }

            // Stores -1 as the selection and hides the frame and character image.
            selectCharacterNum = characterCode;
            selectCharacterFrame.gameObject.SetActive(false);
            characterImgs.gameObject.SetActive(false);
        }
    }

    public void ClickCharacter(int num)
    {
        // Moves the selection frame under the clicked menu entry and centres it there; the
        // selection then takes that entry's characterCode, not num.
        selectCharacterFrame.transform.parent = wearingCharacterMenuList[num].transform;
        selectCharacterFrame.transform.localPosition = new Vector2(0, 0);
        selectCharacterFrame.gameObject.SetActive(true);

        selectCharacterNum = wearingCharacterMenuList[num].characterCode;
        DisplayCharacterImg();
        CharacterInfoText();
    }

    private void CreateClothInventory()
    {
        // Creates one grid entry per array slot, 200 by default, each given its own index so
        // clicks report that index back to this manager.
        for (int i = 0; i < wearingClothInventoryArr.Length; i++)
        {
            GameObject obj = Instantiate(clothInventoryPrefab, clothInventoryGrid.transform);
            obj.transform.localScale = new Vector2(1, 1);
            wearingClothInventoryArr[i] = obj.GetComponent<WearingClothMenuItem>();
            wearingClothInventoryArr[i].wearingManager = this;
            wearingClothInventoryArr[i].index = i;
            wearingClothInventoryArr[i].clothManager = clothManager;
        }
    }

    public void ClickClothInventoryItem(int index)
    {
        // newcode indexes clothItemInfo, and its clothType picks the worn slot and the
        // CharacterManager arrays to update.
        int newcode = wearingClothInventoryArr[index].clothCode;
        int newclothType = clothManager.clothItemInfo[newcode].clothType;

        if (selectCharacterNum > -1)
        {
            if (newcode > -1)
            {
                if(newclothType == (int)ClothManager.clothTypeClass.clothType.Top)
                {
                    clothManager.SetCharacterTopCode(selectCharacterNum, newcode);
                }
                else if(newclothType == (int)ClothManager.clothTypeClass.clothType.Pants)
                {
                    clothManager.SetCharacterPantsCode(selectCharacterNum, newcode);
                }
                else if(newclothType == (int)ClothManager.clothTypeClass.clothType.Shoes)
                {
                    clothManager.SetCharacterShoesCode(selectCharacterNum, newcode);
                }

                // Records which inventory entry is worn for this type so CancelWearingCloth can
                // free it later, and copies that entry's effect values into the character before
                // its abilities are recomputed.
                characterManager.characterInfo[selectCharacterNum].inventoryIndex[newclothType] = index;
                characterManager.characterInfo[selectCharacterNum].clothEffectsArr[newclothType] = clothManager.inventoryClothItemArr[index].effectValue;
                characterManager.characterInfo[selectCharacterNum].clothExpEffectArr[newclothType] = clothManager.inventoryClothItemArr[index].expEffectValue;
                characterManager.CharacterAbilityValue(selectCharacterNum);
                clothManager.SetClothInventoryCharacterCode(index, selectCharacterNum);
                characterDisplayInfo = characterManager.CharacterDisplayInfo(selectCharacterNum);
                CharacterImg_Cloth();
                characterImgs.Apply();
                CharacterInfoText();
                // The grid entry is marked Wearing and redrawn, then the worn slot for that type
                // shows the new cloth.
                wearingClothInventoryArr[index].stateNum = (int)ClothManager.clothUseClass.clothUse.Wearing;
                wearingClothInventoryArr[index].Display();
                wearClothInfo[newclothType].code = newcode;
                DisplayWearClothInfo(newclothType);
            }
        }
    }

    public void AddWearingClothInventory(int num)
    {
        // Copies the ClothManager inventory record at num into the grid entry at the same index
        // and redraws it.
        int newcode = clothManager.inventoryClothItemArr[num].clothCode;

        wearingClothInventoryArr[num].clothCode = newcode;
        wearingClothInventoryArr[num].stateNum = clothManager.inventoryClothItemArr[num].stateNum;
        wearingClothInventoryArr[num].effectValue = clothManager.inventoryClothItemArr[num].effectValue;
        wearingClothInventoryArr[num].expEffectValue = clothManager.inventoryClothItemArr[num].expEffectValue;
        wearingClothInventoryArr[num].Display();
    }

    public int WearingClothInventoryEmptyIndex()
    {
        // Returns the first entry whose clothCode is -1, or -1 when every entry holds a cloth.
        for(int i = 0; i < wearingClothInventoryArr.Length; i++)
        {
            if(wearingClothInventoryArr[i].clothCode == -1)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Serializable so Unity shows each slot's images and cancel button in the Inspector for
    /// assignment.
    /// </summary>
    [System.Serializable]
    public class WearClothItem
    {
        public int code;
        public Image clothImgBg;
        public Image clothImg;
        public Button cancelBt;
    }
}
