using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Owns the 14 workers: who is owned, each one's level, exp, level cap and worn clothes, the
/// station each is allocated to, and the rates that speed its work. Ini, LoadData and Setting run
/// in SaveLoad's order.
/// </summary>
public class CharacterManager : MonoBehaviour
{
    [Header("Scripts")]
    public SaveLoad saveLoad;
    public MaterialManager materialManager;
    public ClothManager clothManager;
    public WearingManager wearinManager;

    [Header("characterInfo")]
    public CharacterInfoItem[] characterInfo = new CharacterInfoItem[14];  //캐릭터 코드 순서
    public List<int> characterCodeList = new List<int>();                   //보유한 캐릭터 코드
    public Sprite[] characterEffectSp = new Sprite[5];                      //effectCode 별 아이콘
    public Button characterBt;

    [Header("allocation")]
    /// <summary>
    /// One worker code a station: 0-5 machines, 6-8 making slots, 9 the counter, 10 the sales
    /// spot; -1 means none.
    /// </summary>
    public int[] allocationCharacterNumArr = new int[11];
    public GameObject characterManagerPopupObj;                            //배치 팝업
    public GameObject allocateCharacterMenuPrefab;
    public GridLayoutGroup allocateCharacterGrid;
    public List<AllocateCharacterItem> allocateCharacterMenuList = new List<AllocateCharacterItem>();
    public AllocateCharacterItem allocatedCharacterItem;                   //팝업에 열린 자리의 캐릭터
    public Text allocatedCharacterInfoTx;
    public GameObject selectCharacterFrame;
    int allocationIndex = -1;

    [Header("buy & expendLv")]
    public Button[] buyCharacterBt = new Button[14];
    public Button[] expendCharacterLvBt = new Button[14];
    public Text[] characterLvTx = new Text[14];

    public class characterDisplayNumClass
    {
        public enum characterDisplay { Eyes, Eyes_Color, Hair, Hair_Color, Cloth_Top, Cloth_Pants, Cloth_Shoes }
    }

    #region Ini
    public void Ini()
    {
        CreateAllocateCharacterMenu();
        characterManagerPopupObj.SetActive(false);
    }

    /// <summary>
    /// One list entry a worker, in code order, so entry i always holds worker i; entries of
    /// workers not owned stay hidden.
    /// </summary>
    void CreateAllocateCharacterMenu()
    {
        GameObject temp;
        for (int i = 0; i < characterInfo.Length; i++)
        {
            temp = Instantiate(allocateCharacterMenuPrefab, allocateCharacterGrid.transform);
            allocateCharacterMenuList.Add(temp.GetComponent<AllocateCharacterItem>());
            allocateCharacterMenuList[i].characterManager = this;
            allocateCharacterMenuList[i].characterIndex = i;
            allocateCharacterMenuList[i].characterCode = i;
        }
    }

    public void LoadData()
    {
        for (int i = 0; i < characterInfo.Length; i++)
        {
            // lv 0 = 보유하지 않음. 새 게임은 0번 캐릭터 한 명으로 시작한다.
            characterInfo[i].lv = ObscuredPrefs.GetInt("characterLv" + i, i == 0 ? 1 : 0);
            characterInfo[i].expendLv = ObscuredPrefs.GetInt("characterExpendLv" + i, i == 0 ? 1 : 0);
            characterInfo[i].exp = double.Parse(ObscuredPrefs.GetString("characterExp" + i, "0"));
            // ClothManager.SetCharacterTopCode 등이 저장하는 값 (옷 코드 + 1, 0 = 없음)
            characterInfo[i].topCode = ObscuredPrefs.GetInt("characterTopCode" + i, 0);
            characterInfo[i].pantsCode = ObscuredPrefs.GetInt("characterPantsCode" + i, 0);
            characterInfo[i].shoesCode = ObscuredPrefs.GetInt("characterShoesCode" + i, 0);
            if (characterInfo[i].lv > 0)
            {
                characterCodeList.Add(i);
            }
        }

        for (int i = 0; i < allocationCharacterNumArr.Length; i++)
        {
            allocationCharacterNumArr[i] = ObscuredPrefs.GetInt("allocationCharacterNum" + i, -1);
        }
    }

    /// <summary>
    /// Runs after ClothManager.Setting has put the worn clothes' bonuses back, and before
    /// MaterialManager.Setting puts the allocated workers back on their stations.
    /// </summary>
    public void Setting()
    {
        for (int i = 0; i < characterInfo.Length; i++)
        {
            CharacterAbilityValue(i);
            allocateCharacterMenuList[i].stateNum = -1;
        }
        for (int i = 0; i < allocationCharacterNumArr.Length; i++)
        {
            if (allocationCharacterNumArr[i] > -1)
            {
                allocateCharacterMenuList[allocationCharacterNumArr[i]].stateNum = 1;
            }
        }
        DisplayCharacterMenuList();
    }
    #endregion

    #region State
    /// <summary>
    /// -1 free, 0 working, 1 allocated; the list entry of the worker keeps it.
    /// </summary>
    public void UpdateCharacterState(int code, int state)
    {
        allocateCharacterMenuList[code].stateNum = state;
        allocateCharacterMenuList[code].DisplayCharacterMenu();
        if (allocatedCharacterItem.characterCode == code)
        {
            allocatedCharacterItem.stateNum = state;
            allocatedCharacterItem.DisplayAllocateCharacterMenu();
        }
    }

    void DisplayCharacterMenuList()
    {
        for (int i = 0; i < allocateCharacterMenuList.Count; i++)
        {
            allocateCharacterMenuList[i].menuIndex = allocationIndex;
            allocateCharacterMenuList[i].DisplayCharacterMenu();
            allocateCharacterMenuList[i].gameObject.SetActive(characterInfo[i].lv > 0);
        }
    }

    /// <summary>
    /// In characterDisplay order. A worker wears its own code's eyes and hair in the first
    /// colour; clothes are its worn codes + 1, 0 = nothing.
    /// </summary>
    public int[] CharacterDisplayInfo(int code)
    {
        int[] displayInfo = new int[7];
        displayInfo[(int)characterDisplayNumClass.characterDisplay.Eyes] = code;
        displayInfo[(int)characterDisplayNumClass.characterDisplay.Eyes_Color] = 0;
        displayInfo[(int)characterDisplayNumClass.characterDisplay.Hair] = code;
        displayInfo[(int)characterDisplayNumClass.characterDisplay.Hair_Color] = 0;
        displayInfo[(int)characterDisplayNumClass.characterDisplay.Cloth_Top] = characterInfo[code].topCode;
        displayInfo[(int)characterDisplayNumClass.characterDisplay.Cloth_Pants] = characterInfo[code].pantsCode;
        displayInfo[(int)characterDisplayNumClass.characterDisplay.Cloth_Shoes] = characterInfo[code].shoesCode;
        return displayInfo;
    }
    #endregion

    #region Effect
    /// <summary>
    /// effectCode 0 = 실/천/가죽, 1 = 단추/레이스/비즈, 2 = 옷 제작, 3 = 옷 판매, 4 = 계산. The
    /// worker's own field earns professionalRate a level, every other field nomalRate a level.
    /// </summary>
    float CharacterRate(int code, int effectCode)
    {
        if (characterInfo[code].effectCode == effectCode)
        {
            return characterInfo[code].professionalRate * characterInfo[code].lv;
        }
        return characterInfo[code].nomalRate * characterInfo[code].lv;
    }

    /// <summary>
    /// job is a machine index 0-5 or 6 for making clothes (jobNumClass), three jobs to a field,
    /// so job / 3 is the field's effectCode. The rate divides making times and is at least 1.
    /// </summary>
    public float CharacterEffect_Making(int code, int job)
    {
        return 1 + CharacterRate(code, job / 3) + characterInfo[code].characterTotalClothEffect;
    }

    public float CharacterEffect_Sales(int code)
    {
        return CharacterRate(code, 3) + characterInfo[code].characterTotalClothEffect;
    }

    public float CharacterEffect_Calculate(int code)
    {
        return CharacterRate(code, 4) + characterInfo[code].characterTotalClothEffect;
    }

    /// <summary>
    /// Recomputes the worn clothes' totals that the effects and the exp read.
    /// </summary>
    public void CharacterAbilityValue(int code)
    {
        characterInfo[code].TotalClothEffect();
        characterInfo[code].TotalClothExpEffect();
    }
    #endregion

    #region Exp
    public double CharacterExp_Material(int code, int materialIndex)
    {
        return materialManager.materialItemInfo[materialIndex].makingExp * (1 + characterInfo[code].characterTotalClothExpEffect);
    }

    public double CharacterExp_MakingCloth(int code, int clothCode)
    {
        return clothManager.clothItemInfo[clothCode].characterMakingExp * (1 + characterInfo[code].characterTotalClothExpEffect);
    }

    public double CharacterExp_SellCloth(int code, int clothCode)
    {
        return clothManager.clothItemInfo[clothCode].characterSalesExp * (1 + characterInfo[code].characterTotalClothExpEffect);
    }

    /// <summary>
    /// Each expendLv opens ten levels; exp past the cap is kept until the cap is raised.
    /// </summary>
    int LimitLv(int code)
    {
        return Mathf.Min(characterInfo[code].expendLv * 10, characterInfo[code].expArr.Length - 1);
    }

    public void GetCharacterExp(int code, double exp)
    {
        characterInfo[code].exp += exp;
        while (characterInfo[code].lv < LimitLv(code) && characterInfo[code].exp >= characterInfo[code].expArr[characterInfo[code].lv])
        {
            characterInfo[code].exp -= characterInfo[code].expArr[characterInfo[code].lv];
            characterInfo[code].lv++;
        }
        ObscuredPrefs.SetInt("characterLv" + code, characterInfo[code].lv);
        ObscuredPrefs.SetString("characterExp" + code, characterInfo[code].exp.ToString());

        allocateCharacterMenuList[code].DisplayCharacterMenu();
        for (int i = 0; i < wearinManager.wearingCharacterMenuList.Count; i++)
        {
            if (wearinManager.wearingCharacterMenuList[i].characterCode == code)
            {
                wearinManager.wearingCharacterMenuList[i].Display();
            }
        }
    }
    #endregion

    #region Buy & ExpendLv
    bool CheckCost(int code, int cost)
    {
        if (characterInfo[code].isGold)
            return GameManager.gameManager.CheckGold(cost);
        return GameManager.gameManager.CheckDia(cost);
    }

    bool SpendCost(int code, int cost)
    {
        if (characterInfo[code].isGold)
            return GameManager.gameManager.SpendGold(cost);
        return GameManager.gameManager.SpendDia(cost);
    }

    public void BuyCharacterBt_Interactable()
    {
        for (int i = 0; i < characterInfo.Length; i++)
        {
            buyCharacterBt[i].interactable = characterInfo[i].lv == 0 && CheckCost(i, characterInfo[i].limitCost[0]);
        }
    }

    /// <summary>
    /// 상점의 캐릭터 구매 버튼. Buying costs limitCost[0] and opens the first ten levels
    /// (expendLv 1); the worker joins the waiting list and the wearing list.
    /// </summary>
    public void BuyCharacter(int code)
    {
        if (characterInfo[code].lv == 0 && SpendCost(code, characterInfo[code].limitCost[0]))
        {
            characterInfo[code].lv = 1;
            characterInfo[code].expendLv = 1;
            ObscuredPrefs.SetInt("characterLv" + code, 1);
            ObscuredPrefs.SetInt("characterExpendLv" + code, 1);
            characterCodeList.Add(code);
            characterCodeList.Sort();
            materialManager.CreateCharacterWatingItem(code);
            DisplayCharacterMenuList();
            saveLoad.shopManager.BuyCharacterToggle();
        }
    }

    public void ExpendCharacterLvBt_Interactable()
    {
        int expendLv = 0;
        for (int i = 0; i < characterInfo.Length; i++)
        {
            expendLv = characterInfo[i].expendLv;
            expendCharacterLvBt[i].interactable = characterInfo[i].lv > 0 && expendLv < characterInfo[i].limitCost.Length && CheckCost(i, characterInfo[i].limitCost[expendLv]);
            characterLvTx[i].text = "Lv." + characterInfo[i].lv + " / " + LimitLv(i);
        }
    }

    /// <summary>
    /// 업그레이드 팝업의 레벨 한도 버튼: limitCost[expendLv] raises the cap ten levels, and exp
    /// kept at the old cap counts at once.
    /// </summary>
    public void ExpendCharacterLv(int code)
    {
        int expendLv = characterInfo[code].expendLv;
        if (characterInfo[code].lv > 0 && expendLv < characterInfo[code].limitCost.Length && SpendCost(code, characterInfo[code].limitCost[expendLv]))
        {
            characterInfo[code].expendLv++;
            ObscuredPrefs.SetInt("characterExpendLv" + code, characterInfo[code].expendLv);
            GetCharacterExp(code, 0);
            ExpendCharacterLvBt_Interactable();
        }
    }
    #endregion

    #region Popup
    /// <summary>
    /// From the waiting list: num is the worker's entry in WearingManager's menu list.
    /// </summary>
    public void OpenCharacterManagerPopup(int num)
    {
        saveLoad.CloseAllPopup();
        wearinManager.OpenWearingPopupObj(num);
    }

    public void CloseCharacterManagerPopup()
    {
        characterManagerPopupObj.SetActive(false);
        allocationIndex = -1;
    }

    /// <summary>
    /// A station's allocation button: index as in allocationCharacterNumArr.
    /// </summary>
    public void OpenAllocationPopup(int index)
    {
        saveLoad.CloseAllPopup();
        allocationIndex = index;
        allocatedCharacterItem.menuIndex = index;
        allocatedCharacterItem.characterCode = allocationCharacterNumArr[index];
        allocatedCharacterItem.stateNum = -1;
        if (allocationCharacterNumArr[index] > -1)
        {
            allocatedCharacterItem.stateNum = allocateCharacterMenuList[allocationCharacterNumArr[index]].stateNum;
        }
        allocatedCharacterItem.DisplayAllocateCharacterMenu();
        DisplayCharacterMenuList();
        selectCharacterFrame.SetActive(false);
        AllocatedCharacterInfoText(index);
        characterManagerPopupObj.SetActive(true);
    }

    /// <summary>
    /// A tap on a listed worker puts it on the open station, when the station has nobody and the
    /// worker is waiting.
    /// </summary>
    public void ClickAllocatingCharacter(int code, int index)
    {
        if (allocationIndex > -1 && allocationCharacterNumArr[allocationIndex] == -1 && IsEmptyStation(allocationIndex)
            && materialManager.characterWaitingList.Exists(item => item.characterCode == code))
        {
            SetAllocationIndex(allocationIndex, code);
            UpdateCharacterState(code, 1);
            // 대기 리스트에서 빼서 자리에 앉힌다. 판매 자리는 바로 판매를 시작한다.
            materialManager.AllocateMachines(allocationIndex, code);
            allocatedCharacterItem.characterCode = code;
            allocatedCharacterItem.stateNum = allocateCharacterMenuList[code].stateNum;
            allocatedCharacterItem.DisplayAllocateCharacterMenu();
            AllocatedCharacterInfoText(allocationIndex);
        }
    }

    bool IsEmptyStation(int index)
    {
        if (index < 6)
            return materialManager.materialMachine[index].characterItem == null;
        if (index < 9)
            return clothManager.makingClothCharacterArr[index - 6].characterPoolingItem == null;
        if (index == 9)
            return saveLoad.salesManager.interiorObj[0].characterItem == null;
        return saveLoad.salesManager.characterItem == null;
    }

    public void SetAllocationIndex(int index, int code)
    {
        allocationCharacterNumArr[index] = code;
        ObscuredPrefs.SetInt("allocationCharacterNum" + index, code);
    }

    public void AllocatedCharacterInfoText(int index)
    {
        int code = allocationCharacterNumArr[index];
        if (code > -1)
        {
            allocatedCharacterInfoTx.text = characterInfo[code].name + " Lv." + characterInfo[code].lv;
        }
        else
        {
            allocatedCharacterInfoTx.text = "배치된 캐릭터가 없습니다.";
        }
    }
    #endregion
}

/// <summary>
/// Job numbers as MaterialMachine (its index 0-5) and ClothManager (6) pass them to
/// CharacterManager.CharacterEffect_Making: the first of each field's three jobs.
/// </summary>
public class jobNumClass
{
    public enum jobNum { Tailoring = 0, Button_Lace_Bead = 3, Clothes_Making = 6 }
}
