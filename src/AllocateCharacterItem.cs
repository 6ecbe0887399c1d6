/*
 * Runs one character slot in the allocation UI, either as a roster entry showing a character and
 * its work state or as a job slot holding the character placed there. DisplayCharacterMenu and
 * DisplayAllocateCharacterMenu draw those two roles, reading sprite, level and rank from the
 * shared CharacterManager by characterCode. Click moves the manager's single selection frame onto
 * this slot and reports the choice. CancelBt empties a job slot, returns its pooled character,
 * resets matching roster entries and refreshes the manager's text. characterCode, stateNum and
 * menuIndex must be set before a display method is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class AllocateCharacterItem : MonoBehaviour {

    [Header("scripts")]
    public CharacterManager characterManager;
    
    [Header("info")]
    public int characterIndex; // 순수 characterIndex
    public int characterCode; // -1 = null
    /// <summary>
    /// Job slot this item stands for: 0-5 index materialMachine, 6-8 map to
    /// makingClothCharacterArr[menuIndex-6], 9 is the first interior object and 10 is the sales
    /// character; below 10, a working character blocks clicks and cancelling.
    /// </summary>
    public int menuIndex;
    public int allocationIndex = -1;
    public int stateNum = -1; // -1 == null, 0 == Doing, 1 == Allocated

    [Header("objs")]
    public Image characterImg;
    public Image characterImgBg;
    public GameObject[] rankObj = new GameObject[3];
    public Image stateImg;
    public Text stateTx;
    public Text lvTx;
    public Button cancelBt;

    public void DisplayCharacterMenu() {
        cancelBt.gameObject.SetActive(false);
        if(characterCode > -1) {
            characterImg.sprite = characterManager.characterInfo[characterCode].characterSp;
            lvTx.text = "Lv." + characterManager.characterInfo[characterCode].lv;
            // Rank 1 to 3 lights rankObj[0] to rankObj[2]; for example rank 2 turns on only
            // rankObj[1], and a rank outside 1-3 leaves all three off.
            for(int a = 0; a < 3; a++) {
                if(a == characterManager.characterInfo[characterCode].rank - 1) {
                    rankObj[a].gameObject.SetActive(true);
                } else {
                    rankObj[a].gameObject.SetActive(false);
                }
            }
            // A stateNum other than -1, 0 or 1 leaves the badge and its text as they were.
            if(stateNum == -1) {
                stateImg.gameObject.SetActive(false);
            } else if(stateNum == 0) {
                stateTx.text = "작업중";
                stateImg.gameObject.SetActive(true);
            } else if(stateNum == 1) {
                stateTx.text = "할당됨";
                stateImg.gameObject.SetActive(true);
            }
            characterImgBg.gameObject.SetActive(true);
        } else {
            // With no character only the portrait background is hidden; the cancel button was
            // already turned off above.
            characterImgBg.gameObject.SetActive(false);
        }
    }

    public void DisplayAllocateCharacterMenu() {
        if(characterCode > -1) {
            cancelBt.gameObject.SetActive(true);
            characterImg.sprite = characterManager.characterInfo[characterCode].characterSp;
            // Only the current rank stays on, so a reused slot shows no old rank.
            for(int a = 0; a < 3; a++) {
                rankObj[a].gameObject.SetActive(a == characterManager.characterInfo[characterCode].rank - 1);
            }
            // Only a working character shows the badge here, and DisplayCancelBt reads that badge,
            // so this must run before it.
            if(stateNum == 0) {
                stateImg.gameObject.SetActive(true);
            }else {
                stateImg.gameObject.SetActive(false);
            }
            DisplayCancelBt();
            characterImgBg.gameObject.SetActive(true);
        } else {
            stateImg.gameObject.SetActive(false);
            characterImgBg.gameObject.SetActive(false);
        }
    }

    public void DisplayCancelBt() {
        // A slot below 10 loses its cancel button while its character is working; slot 10 and
        // above always keep it.
        if(menuIndex < 10) {
           if(stateImg.IsActive()) {
                cancelBt.gameObject.SetActive(false);
            } else {
                cancelBt.gameObject.SetActive(true);
            }
        } else {
            cancelBt.gameObject.SetActive(true);
        }
        
    }

    public void Click() {
        if(menuIndex < 10) {
            if(!stateImg.IsActive()) {
                // The one shared frame is reparented under this item and centered at its local
                // origin, so it marks only the last clicked slot.
                characterManager.selectCharacterFrame.transform.parent = transform;
                characterManager.selectCharacterFrame.transform.localPosition = new Vector2(0f, 0f);
                characterManager.selectCharacterFrame.SetActive(true);
                characterManager.ClickAllocatingCharacter(characterCode, characterIndex);
            }
        } else {
            Debug.Log("click - " + menuIndex);
            characterManager.selectCharacterFrame.transform.parent = transform;
            characterManager.selectCharacterFrame.transform.localPosition = new Vector2(0f, 0f);
            characterManager.selectCharacterFrame.SetActive(true);
            characterManager.ClickAllocatingCharacter(characterCode, characterIndex);
        }
    }

    public void CancelBt() {
        // An inactive badge is what allows the cancel; DisplayAllocateCharacterMenu sets it from
        // stateNum.
        if(!stateImg.IsActive()) {
            for (int a = 0; a < characterManager.allocateCharacterMenuList.Count; a++)
            {
                // Every roster entry whose code matches the code stored for this slot goes back to
                // no state and redraws.
                if (characterManager.allocateCharacterMenuList[a].characterCode == characterManager.allocationCharacterNumArr[menuIndex])
                {
                    characterManager.allocateCharacterMenuList[a].stateNum = -1;
                    characterManager.allocateCharacterMenuList[a].DisplayCharacterMenu();
                }
            }
            // By slot range, the pooled character object is pushed back to the waiting pool and
            // its holder's reference is cleared.
            if (menuIndex < 6) {
                characterManager.materialManager.PushWaitingPooling(characterManager.materialManager.materialMachine[menuIndex].characterItem);
                characterManager.materialManager.materialMachine[menuIndex].characterItem = null;
                characterManager.materialManager.materialMachine[menuIndex].characterImgs.gameObject.SetActive(false);
            }
            else if(6 <= menuIndex && menuIndex < 9) {
                characterManager.materialManager.PushWaitingPooling(characterManager.clothManager.makingClothCharacterArr[menuIndex-6].characterPoolingItem);
                characterManager.clothManager.makingClothCharacterArr[menuIndex - 6].characterPoolingItem = null;
                characterManager.clothManager.makingClothCharacterArr[menuIndex -6].Display();
            } else if (menuIndex == 9) {
                characterManager.materialManager.PushWaitingPooling(characterManager.saveLoad.salesManager.interiorObj[0].characterItem);
                characterManager.saveLoad.salesManager.interiorObj[0].characterItem = null;
                characterManager.saveLoad.salesManager.interiorObj[0].characterImgs.gameObject.SetActive(false);
            }
            // Clearing the manager's allocation index, its stored code and this item's code makes
            // the redraw show an empty slot.
            characterManager.SetAllocationIndex(menuIndex, -1);
            characterManager.allocationCharacterNumArr[menuIndex] = -1;
            characterCode = -1;
            DisplayAllocateCharacterMenu();
        }
        // The sales slot also stops the running sale before its character returns to the pool;
        // this check does not look at the badge.
        if(menuIndex == 10) {
            for (int a = 0; a < characterManager.allocateCharacterMenuList.Count; a++)
            {
                if(characterManager.allocateCharacterMenuList[a].characterCode == characterManager.allocationCharacterNumArr[menuIndex])
                {
                    characterManager.allocateCharacterMenuList[a].stateNum = -1;
                    characterManager.allocateCharacterMenuList[a].DisplayCharacterMenu();
                }
            }
            characterManager.saveLoad.salesManager.StopSales();
            characterManager.materialManager.PushWaitingPooling(characterManager.saveLoad.salesManager.characterItem);
            characterManager.saveLoad.salesManager.characterItem = null;
            characterManager.saveLoad.salesManager.salesCharacterImgs.gameObject.SetActive(false);
            characterManager.SetAllocationIndex(menuIndex, -1);
            characterManager.allocationCharacterNumArr[menuIndex] = -1;
            characterCode = -1;
            DisplayAllocateCharacterMenu();
        }
        
        // Runs on every cancel attempt, even when the badge blocked it.
        characterManager.AllocatedCharacterInfoText(menuIndex); // all characterInfo Text
    }
}
