/*
 * Keeps the material inventory, the six production machines and the queue of waiting characters in
 * step with their UI. Ini fills the cost and experience tables and creates one grid tile per
 * material. Setting then copies counts into the tiles, builds waiting items from the character
 * manager's codes, and hands saved allocations to machines, cloth slots or sales. Material codes
 * and array indexes convert both ways, and every count change is written to ObscuredPrefs under a
 * code-based key. The sell popup works from sellIndex, which SelectMaterialItem sets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class MaterialManager : MonoBehaviour
{
    [Header("Scripts")]
    public Main main;
    public SaveLoad saveLoad;
    public CharacterManager characterManager;

    [Header("mainBt")]
    public Toggle materialMenuToggle;
    public Toggle inventoryMenuToggle;

    [Header("Machine")]
    public GameObject machineButtonsObj;
    public GameObject materialMachineObjs;
    /// <summary>
    /// Six machines; index i here lines up with the buy buttons, icons, cost and text arrays,
    /// particle systems and tutorial arrows of the same index.
    /// </summary>
    public MaterialMachine[] materialMachine = new MaterialMachine[6];
    public float[] makingTime = new float[6];

    [Header("MachineInfo")]
    public Button[] buyMachineBt = new Button[6];
    public Image[] machineIcon = new Image[6];
    public Image[] machineCostImg = new Image[6];
    public Sprite[] machineCostSp = new Sprite[2];
    public Text[] machineLvTx = new Text[6];
    public Text[] machineCostTx = new Text[6];
    public Text[] machineEffectTx = new Text[6];

    [Header("MaterialItemInfo")]
    public MaterialItemInfo[] materialItemInfo = new MaterialItemInfo[30];
    public List<MaterialMenu> materialMenuList = new List<MaterialMenu>();


    [Header("material")]
    public GameObject materialPopupObj;
    public GameObject materialMenuPrefab;
    public GridLayoutGroup materialGrid;
    public Text materialNameTx;
    public Text materialTotalCostTx;
    public GameObject selectMaterialFrame;


    [Header("characterPooling")]
    public Button characterClothBt;
    public GameObject characterWaitingPoolingObj;
    public GameObject characterPoolingItemPrefab;
    public List<CharacterPoolingItem> characterWaitingList = new List<CharacterPoolingItem>();


    [Header("particle")]
    public ParticleSystem[] _particleSystem = new ParticleSystem[6];


    [Header("SellMaterial")]
    public GameObject sellMaterialPopup;
    public Slider sellItemSlider;
    public Text sellItemNameTx;
    public Text sellItemCountTx;
    public Image sellItemImg;
    public int sellItemCount;
    public Text sellCostTx;
    public double sellCost;
    /// <summary>
    /// Stays -1 until SelectMaterialItem runs, and every sell method reads it, so a material must
    /// be selected before the sell popup is used.
    /// </summary>
    private int sellIndex = -1;


    [Header("tutorialArrow")]
    public Image[] tutorialArrow = new Image[6];

    /// <summary>
    /// Only acts while the user level is below 15; from 15 on, the arrows keep whatever state they
    /// last had. When shown, an arrow appears for each machine that is unlocked (level above zero)
    /// while at least one character is waiting.
    /// </summary>
    public void DisplayMachineTutorialArrow(bool bDisplay)
    {
        if (saveLoad.main.UserLv < 15)
        {
            for (int i = 0; i < tutorialArrow.Length; i++)
            {
                if (bDisplay == false)
                {
                    tutorialArrow[i].gameObject.SetActive(false);
                }
                else
                {
                    if (materialMachine[i].lv > 0 && characterWaitingList.Count > 0)
                        tutorialArrow[i].gameObject.SetActive(true);
                    else
                        tutorialArrow[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Only activates the particle object of machine num; this class never deactivates it.
    /// </summary>
    public void Effect(int num)
    {
        _particleSystem[num].gameObject.SetActive(true);
    }

    /// <summary>
    /// Builds the material cost and experience tables first, then the grid tiles;
    /// CreateMaterialItem assumes materialMenuList starts empty.
    /// </summary>
    public void Ini()
    {
        MaterialInfoIni();
        MachineCostIni();
        CreateMaterialItem();
    }

    /// <summary>
    /// Rebuilds runtime state from stored data. Waiting items must exist before the allocation
    /// loop, because AllocateMachines looks characters up by code in characterWaitingList. Machine
    /// Ini and DisplayMachine run before it, so the assigned machines are already shown.
    /// </summary>
    public void Setting()
    {
        for (int i = 0; i < materialMenuList.Count; i++)
        {
            // Copies counts from materialItemInfo, so values from LoadData appear only if LoadData
            // ran earlier.
            materialMenuList[i].materialCount = materialItemInfo[i].materialCount;
            materialMenuList[i].Display();
        }

        for (int i = 0; i < characterManager.characterCodeList.Count; i++)
        {
            CreateCharacterWatingItem(characterManager.characterCodeList[i]);
        }

        DisplayCharacterClothBt();

        for (int i = 0; i < materialMachine.Length; i++)
        {
            materialMachine[i].Ini();
        }
        DisplayMachine();

        for (int i = 0; i < characterManager.allocationCharacterNumArr.Length; i++)
        {
            // A slot value of -1 means nothing is allocated there; any other value is the
            // character code to place in that slot.
            if (characterManager.allocationCharacterNumArr[i] > -1)
            {
                AllocateMachines(i, characterManager.allocationCharacterNumArr[i]);
            }
        }
        OpenMaterialManagerObj();
    }

    /// <summary>
    /// Moves the waiting character with characterCode out of the queue into the work slot chosen by
    /// index. Indexes 0 to 5 are material machines, 6 to 8 are cloth slots 0 to 2, 9 is interior
    /// object 0, and 10 is the sales counter, which also starts sales. Example: index 7 puts the
    /// character in makingClothCharacterArr[1].
    /// </summary>
    public void AllocateMachines(int index,int characterCode)
    {
        int num = -1;
        // The loop has no break, so when codes repeat, the last match wins.
        for (int i=0;i<characterWaitingList.Count;i++)
        {
            if (characterWaitingList[i].characterCode == characterCode)
            {
                num = i;
            }
        }

        if (index<6)
        {
            Debug.Log("생산기계" + index + "   " + characterWaitingList[num] + "   " + num);
            materialMachine[index].characterItem = characterWaitingList[num];
            // The item is hidden, not destroyed; the slot now holds this same object, and it can
            // come back through PushWaitingPooling.
            characterWaitingList[num].gameObject.SetActive(false);
            characterWaitingList.RemoveAt(num);
            materialMachine[index].DisplayCharacter();
        }
        else if(6 <=index && index <9)
        {
            int temp = index - 6;
            saveLoad.clothManager.makingClothCharacterArr[temp].characterPoolingItem = characterWaitingList[num];
            saveLoad.clothManager.makingClothCharacterArr[temp].characterCode = characterWaitingList[num].characterCode;
            characterWaitingList[num].gameObject.SetActive(false);
            characterWaitingList.RemoveAt(num);
            saveLoad.clothManager.makingClothCharacterArr[temp].Display();
        }
        else if (9 <= index && index < 11)
        {
            if (index == 9)
            {
                saveLoad.salesManager.interiorObj[0].characterItem = characterWaitingList[num];
                characterWaitingList[num].gameObject.SetActive(false);
                characterWaitingList.RemoveAt(num);
                saveLoad.salesManager.interiorObj[0].DisplayCharacter();
                
            }
            else
            {
                saveLoad.salesManager.characterItem= characterWaitingList[num];
                characterWaitingList[num].gameObject.SetActive(false);
                characterWaitingList.RemoveAt(num);
                saveLoad.salesManager.StartSales();
            }
        }

        // Removal shifts later items down, so each remaining item gets its position as its index
        // again and redraws.
        for (int i = 0; i < characterWaitingList.Count; i++)
        {
            characterWaitingList[i].index = i;
            characterWaitingList[i].Display();
        }
        DisplayCharacterClothBt();
    }

    public void OpenMaterialManagerObj()
    {
        if (materialMenuToggle.isOn)
        {
            saveLoad.CloseAllPopup();
            DisplayMachineParentsObjs();
        }
    }

    /// <summary>
    /// The cloth button is shown only while no character is waiting.
    /// </summary>
    void DisplayCharacterClothBt()
    {
        if (characterWaitingList.Count == 0)
        {
            characterClothBt.gameObject.SetActive(true);
        }
        else
        {
            characterClothBt.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the machines by moving their parent to the origin. CloseMaterialManagerObj shifts it
    /// to x = -10 instead of deactivating it, so the machines stay active.
    /// </summary>
    public void DisplayMachineParentsObjs()
    {
        materialMachineObjs.transform.position = new Vector2(0, 0);
        machineButtonsObj.SetActive(true);
    }

    public void CloseMaterialManagerObj()
    {
        materialMachineObjs.transform.position = new Vector2(-10, 0);
        machineButtonsObj.SetActive(false);
    }

    /// <summary>
    /// Only the first material of each tier gets a fixed cost and exp. Each following one doubles
    /// the previous cost and takes cost / 5 as exp. Example: tier 1 costs 10, 20, 40, 80, 160, with
    /// exp 2, 4, 8, 16, 32.
    /// </summary>
    void MaterialInfoIni()
    {
        materialItemInfo[0].materialCost = 5;
        materialItemInfo[5].materialCost = 10;
        materialItemInfo[10].materialCost = 15;
        materialItemInfo[15].materialCost = 20;
        materialItemInfo[20].materialCost = 30;
        materialItemInfo[25].materialCost = 60;

        materialItemInfo[0].makingExp = 1;
        materialItemInfo[5].makingExp = 2;
        materialItemInfo[10].makingExp = 3;
        materialItemInfo[15].makingExp = 4;
        materialItemInfo[20].makingExp = 6;
        materialItemInfo[25].makingExp = 12;

        for (int i = 1; i < materialItemInfo.Length; i++)
        {
            // Multiples of five start a tier and keep the values set above.
            if (i % 5 != 0)
            {
                materialItemInfo[i].materialCost = materialItemInfo[i - 1].materialCost * 2;
                materialItemInfo[i].makingExp = (materialItemInfo[i].materialCost) / 5;
            }
        }
    }

    void CreateMaterialMenu()
    {
      
    }

    /// <summary>
    /// Machines at level 0 are hidden; LoadData gives machines 0 and 1 level 1 by default and the
    /// rest level 0.
    /// </summary>
    public void DisplayMachine()
    {
        for (int i = 0; i < materialMachine.Length; i++)
        {
            if(materialMachine[i].lv>0)
            {
                materialMachine[i].gameObject.SetActive(true);
            }
            else
            {
                materialMachine[i].gameObject.SetActive(false);
            }
        }
    }

    void MachineCostIni()
    {

    }

    /// <summary>
    /// At levels 8, 13, 18, 23 and so on, the next upgrade costs diamonds from diaCost[(lv - 8) /
    /// 5], so level 13 uses diaCost[1]. Every other level costs gold from cost[lv]. The button is
    /// enabled only when GameManager reports enough of that currency. The cost icon switches to
    /// machineCostSp[1] for diamonds or machineCostSp[0] for gold.
    /// </summary>
    public void BuyMachineBt_Interactable()
    {
        int lv = 0;
        for (int i = 0; i < materialMachine.Length; i++)
        {
            lv = materialMachine[i].lv;
            // The lv >= 8 test is needed because the C# remainder of a negative number can be 0:
            // level 3 gives (3 - 8) % 5 == 0.
            if ((lv - 8) % 5 == 0 && lv >= 8)
            {
                lv = (lv - 8) / 5;

                if (GameManager.gameManager.CheckDia(materialMachine[i].diaCost[lv]) == true)
                    buyMachineBt[i].interactable = true;
                else
                    buyMachineBt[i].interactable = false;

                machineCostImg[i].sprite = machineCostSp[1];
            }
            else
            {
                if (GameManager.gameManager.CheckGold(materialMachine[i].cost[lv]) == true)
                    buyMachineBt[i].interactable = true;
                else
                    buyMachineBt[i].interactable = false;

                machineCostImg[i].sprite = machineCostSp[0];
            }

            materialMachine[i].MachineIconImg();

        }

        MachineTexts();
    }

    /// <summary>
    /// Fills each machine's level, next-upgrade cost and effect text, using the same diamond or
    /// gold rule as BuyMachineBt_Interactable. Below level 25 the effect shows current -&gt; next
    /// values, so MachineEffect and makingMaterialCount must cover lv + 1. At 25 or more the cost
    /// reads Max and only the current values show.
    /// </summary>
    void MachineTexts()
    {
        int lv=0;
        for (int i = 0; i < 6; i++)
        {
            lv = materialMachine[i].lv;
            machineLvTx[i].text = "Lv." + materialMachine[i].lv;
            if (lv < 25)
            {
                if ((lv - 8) % 5 == 0 && lv >= 8)
                {
                    machineCostTx[i].text = materialMachine[i].diaCost[(lv - 8) / 5].ToString();
                }
                else
                {
                    machineCostTx[i].text = saveLoad.calculator.ChangeNumber(materialMachine[i].cost[lv]);
                }
                // MachineEffect's result is shown as a whole percent; for example, 1.25 becomes
                // 125%.
                machineEffectTx[i].text = "생산효율 " + (materialMachine[i].MachineEffect(lv) * 100).ToString("F0") + "%" + " ->" + (materialMachine[i].MachineEffect(lv + 1) * 100).ToString("F0") + "%" + "\n" +
                    "동시생산재료수 " + materialMachine[i].makingMaterialCount[lv] + "개" + " -> " + materialMachine[i].makingMaterialCount[lv + 1] + "개";

                // At levels 2, 7, 12, 17 and 22, an extra line says the next upgrade brings in a
                // higher-tier material.
                if (lv == 2 || lv == 7 || lv == 12 || lv == 17 || lv == 22)
                {
                    machineEffectTx[i].text += "\n(강화 시 상위 재료 출현)";
                }
            }
            else
            {
                machineCostTx[i].text = "Max";
                machineEffectTx[i].text = "생산효율 " + (materialMachine[i].MachineEffect(lv) * 100).ToString("F0") + "%" + "\n" +
                    "동시생산재료수 " + materialMachine[i].makingMaterialCount[materialMachine[i].lv] + "개";
            }
        }
    }

    string MakeMaterialRate(int lv)
    {
        string temp=string.Empty;


        return temp;
    }

    /// <summary>
    /// Hides the selection frame so no earlier selection shows when the inventory opens; turning
    /// the toggle off closes the popup.
    /// </summary>
    public void OpenInventoryPopup()
    {
        if(inventoryMenuToggle.isOn)
        {
            selectMaterialFrame.gameObject.SetActive(false);
            saveLoad.CloseAllPopup();
            materialPopupObj.SetActive(true);
        }
        else
        {
            CloseInventoryPopup();
        }
    }

    public void CloseInventoryPopup()
    {
        materialPopupObj.SetActive(false);

    }

    /// <summary>
    /// Creates one tile per materialItemInfo entry. Index and manager are set before Set, because
    /// Set reads materialItemInfo[index]. materialMenuList[i] is the new tile only if the list was
    /// empty at the start.
    /// </summary>
    void CreateMaterialItem()
    {
        for (int i = 0; i < materialItemInfo.Length; i++)
        {
            GameObject materialMenuObj = Instantiate(materialMenuPrefab, materialGrid.transform);
            materialMenuList.Add(materialMenuObj.GetComponent<MaterialMenu>());
            materialMenuList[i].index = i;
            materialMenuList[i].materialManager = this;
            materialMenuList[i].Set();
        }
    }

    /// <summary>
    /// Stores the index for the sell popup and shows the name, tier step and sell value. The step
    /// is index % 5 + 1, so index 7 is step 3. Each item sells for materialCost / 5 (4 for a cost
    /// of 20), times the owned count.
    /// </summary>
    public void SelectMaterialItem(int index)
    {
        Debug.Log("select= " + index);
        int step = 0;

        step = (index % 5) + 1;

        sellIndex = index;
        materialNameTx.text = "이름 : " + materialItemInfo[index].materialName + " (" + step + "단계)";
        materialTotalCostTx.text = "가격 : 총" + saveLoad.calculator.ChangeNumber((materialItemInfo[index].materialCost/5) * materialItemInfo[index].materialCount) + "원" + " ( 개당" + (materialItemInfo[index].materialCost/5) + "원)";

        // Reparenting the frame to the tile and zeroing its local position centres it on the
        // selected material.
        selectMaterialFrame.transform.parent = materialMenuList[index].transform;
        selectMaterialFrame.transform.localPosition = new Vector2(0, 0);
        selectMaterialFrame.gameObject.SetActive(true);

    }

    /// <summary>
    /// Turns sellIndex back into a material code, with the tier in the hundreds and the step in the
    /// ones: index 7 gives 1000 + 100 + 2 = 1102. The chosen count is subtracted, the gold is paid,
    /// and the sell state is reset to zero.
    /// </summary>
    public void SellItem()
    {
        SetMaterialCount(1000 + (sellIndex / 5) * 100 + sellIndex % 5, -sellItemCount);
        GameManager.gameManager.GetGold(sellCost);
        sellItemCount = 0;
        sellItemSlider.value = 0;
        sellCost = 0;
        SellCostText();
    }

    public void OpenSellItemPopup()
    {
        sellItemImg.sprite = materialItemInfo[sellIndex].materialSp;
        sellItemNameTx.text = materialItemInfo[sellIndex].materialName;
        SellCostText();
        sellMaterialPopup.SetActive(true);
    }

    /// <summary>
    /// left == 0 adds one, capped at the owned count; any other value removes one, floored at zero.
    /// The slider then shows the share of stock chosen, so 3 of 12 sets it to 0.25. An empty stock
    /// sets 0 to avoid dividing by zero.
    /// </summary>
    public void SellItemCount(int left)
    {
        if (left == 0)
        {
            sellItemCount++;
            if (sellItemCount >= materialItemInfo[sellIndex].materialCount)
                sellItemCount = materialItemInfo[sellIndex].materialCount;
        }
        else
        {
            sellItemCount--;
            if (sellItemCount <= 0)
                sellItemCount = 0;
        }

        if (materialItemInfo[sellIndex].materialCount > 0)
            sellItemSlider.value = (float)sellItemCount / (float)materialItemInfo[sellIndex].materialCount;
        else
            sellItemSlider.value = 0;

        SellCostText();
    }

    public void SellSlider()
    {
        // The cast truncates toward zero: 10 owned at 0.55 gives 5.
        sellItemCount = (int)(materialItemInfo[sellIndex].materialCount * sellItemSlider.value);
        SellCostText();
    }

    public void SellCostText()
    {
        sellItemCountTx.text = ("x" + sellItemCount);
        // Uses the same per-unit price that SelectMaterialItem shows, materialCost / 5.
        sellCost = sellItemCount * (materialItemInfo[sellIndex].materialCost / 5);
        sellCostTx.text = saveLoad.calculator.ChangeNumber(sellCost);
    }

    /// <summary>
    /// Adds a new waiting character at the end of the queue, with its position as its index, and
    /// registers a matching menu in the wearing manager. The item is placed at local x -600 and
    /// scale 0.7 under the pool parent.
    /// </summary>
    public void CreateCharacterWatingItem(int code)
    {
        GameObject poolingObj = Instantiate(characterPoolingItemPrefab, characterWaitingPoolingObj.transform);
        poolingObj.transform.localPosition = new Vector2(-600, 0);
        poolingObj.transform.localScale = new Vector2(0.7f, 0.7f);
        characterWaitingList.Add(poolingObj.GetComponent<CharacterPoolingItem>());
        int num = characterWaitingList.Count - 1;
        characterWaitingList[num].characterManager = characterManager;
        characterWaitingList[num].materialManager = this;
        characterWaitingList[num].characterCode = code;
        characterWaitingList[num].index = num;
        characterWaitingList[num].Set();
        characterWaitingList[num].Display();
        saveLoad.wearingManager.CreateWearingCharacterMenu(code);
        DisplayCharacterClothBt();
    }

    /// <summary>
    /// works 0 생산재료, 1 판매대, 2 옷제조
    /// </summary>
    public void PopWatingItem(int works ,int num)
    {      
        // Works 0 and 1 take the front of the queue; work 1 sends the character to interior object
        // 0 when num is 0 and to the sales counter otherwise. Work 2 and above look for the
        // character whose code matches cloth slot num. The queue is renumbered afterwards.
        if(works<2)
        {
            if (works == 0)
            {
                materialMachine[num].characterItem = characterWaitingList[0];
            }
            else if (works == 1)
            {
                if (num == 0)
                {
                    saveLoad.salesManager.interiorObj[num].characterItem = characterWaitingList[0];
                }
                else
                {
                    saveLoad.salesManager.characterItem = characterWaitingList[0];
                }
            }
            characterWaitingList[0].gameObject.SetActive(false);
            characterWaitingList.RemoveAt(0);
        }
        else
        {
            for(int i=0;i< characterWaitingList.Count;i++)
            {
                if(characterWaitingList[i].characterCode == saveLoad.clothManager.makingClothCharacterArr[num].characterCode)
                {
                    saveLoad.clothManager.makingClothCharacterArr[num].characterPoolingItem = characterWaitingList[i];
                    characterWaitingList[i].gameObject.SetActive(false);
                    characterWaitingList.RemoveAt(i);                 
                }
            }
        }
        for (int i = 0; i < characterWaitingList.Count; i++)
        {
            characterWaitingList[i].index = i;
            characterWaitingList[i].Display();
        }
        DisplayCharacterClothBt();
    }



    /// <summary>
    /// Returns a character to the end of the queue and renumbers every item. Only positions 0 to 5
    /// are active; later ones are hidden. If the cloth making popup is open, its character list is
    /// redrawn so it includes the returned character.
    /// </summary>
    public void PushWaitingPooling(CharacterPoolingItem item)
    {
        characterWaitingList.Add(item);
        for (int i = 0; i < characterWaitingList.Count; i++)
        {
            characterWaitingList[i].index = i;
            characterWaitingList[i].Display();
            if (i <= 5)
            {
                characterWaitingList[i].gameObject.SetActive(true);
            }
            else
            {
                characterWaitingList[i].gameObject.SetActive(false);
            }
        }

        if (saveLoad.clothManager.makingPopupObj.activeSelf)
        {
            Debug.Log("push_on");
            saveLoad.clothManager.DisplayMakingClothCharacterList();
        }
        DisplayCharacterClothBt();
    }


    /// <summary>
    /// Codes follow 1000 + tier * 100 + step. The tier is (code / 100) % 10 and the index is tier *
    /// 5 + code % 100, so 1102 gives tier 1, step 2, index 7.
    /// </summary>
    public int MaterialIndex(int code)
    {
        int index = -1;
        int step = -1;
        step = ((code / 100) % 10) * 5;
        index = (code % 100) + step;

        return index;
    }

    /// <summary>
    /// count may be negative, as SellItem passes it. The new total is saved under "materialCount" +
    /// code, the key LoadData reads, and the tile redraws.
    /// </summary>
    public void SetMaterialCount(int code, int count)
    {
        int index = MaterialIndex(code);
        materialItemInfo[index].materialCount += count;
        ObscuredPrefs.SetInt("materialCount" + code, materialItemInfo[index].materialCount);
        materialMenuList[index].materialCount = materialItemInfo[index].materialCount;
        materialMenuList[index].Display();
    }


    /// <summary>
    /// Keys are "materialCount" + the material code: "materialCount110" + 2 is "materialCount1102",
    /// the same key SetMaterialCount writes for index 7. Missing keys give 0.
    /// </summary>
    public void LoadData()
    {
        for (int i = 0; i < materialItemInfo.Length; i++)
        {
            if (i < 5)
            {
                materialItemInfo[i].materialCount = ObscuredPrefs.GetInt("materialCount100" + i, 0);
            }
            else if (5 <= i && i < 10)
            {
                materialItemInfo[i].materialCount = ObscuredPrefs.GetInt("materialCount110" + (i - 5), 0);
            }
            else if (10 <= i && i < 15)
            {
                materialItemInfo[i].materialCount = ObscuredPrefs.GetInt("materialCount120" + (i - 10), 0);
            }
            else if (15 <= i && i < 20)
            {
                materialItemInfo[i].materialCount = ObscuredPrefs.GetInt("materialCount130" + (i - 15), 0);
            }
            else if (20 <= i && i < 25)
            {
                materialItemInfo[i].materialCount = ObscuredPrefs.GetInt("materialCount140" + (i - 20), 0);
            }
            else if (25 <= i && i < 30)
            {
                materialItemInfo[i].materialCount = ObscuredPrefs.GetInt("materialCount150" + (i - 25), 0);
            }
        }

        for (int i = 0; i < materialMachine.Length; i++)
        {
            // Machines 0 and 1 default to level 1, so they start unlocked; the rest start at 0 and
            // stay hidden by DisplayMachine. A missing making time keeps the current value.
            if (i <= 1)
                materialMachine[i].lv = ObscuredPrefs.GetInt("materialMachineLv" + i, 1);
            else
                materialMachine[i].lv = ObscuredPrefs.GetInt("materialMachineLv" + i, 0);
            materialMachine[i].upgradable = ObscuredPrefs.GetInt("materialMachineUpgradable" + i, 0);
            materialMachine[i].makingTime = ObscuredPrefs.GetFloat("materialMachineMakingTime" + i, materialMachine[i].makingTime);
        }
    }

}
