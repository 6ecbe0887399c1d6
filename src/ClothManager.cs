using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClothManager : MonoBehaviour
{


    [Header("Scripts")]
    public SaveLoad saveLoad;
    public CharacterManager characterManager;
    public WearingManager wearingManager;
    public MaterialManager materialManager;
    public SalesManager salesManager;

    [Header("clothItemInfo")]
    public ClothItemInfo[] clothItemInfo = new ClothItemInfo[75];
    public ClothEffectCodes clothEffectCodes;

    [Header("ClothMenu")]
    public GameObject clothDesignMenuPrefab;    //Clothmenu = 옷 설계도
    public GridLayoutGroup clothDesignGrid;
    /// <summary>
    /// ClothDesignToggle indexes this with the same number it compares against each menu's
    /// clothType.
    /// </summary>
    public Toggle[] clothTypeToggle = new Toggle[3];
    public List<ClothDesignMenu> clothMenuList = new List<ClothDesignMenu>();
    public Image selectMenuFrame;
    /// <summary>
    /// Six material rows, matching the six requirement entries that ClickMenu and
    /// CheckClothMaterialCount walk through.
    /// </summary>
    public Image[] clothMaterialImg = new Image[6];
    public Text[] clothMaterialCountTx = new Text[6];
    public Image selectClothImg;
    public Text selectClothNameTx;
    public Text clothSalesCostTx;
    public Text selectMakingTimeTx;
    /// <summary>
    /// Background sprites chosen by ClothImgBgSprite: 0 for an empty slot, 1 for a cloth that
    /// cannot be worn, 2 for a wearable one and 3 for a wearable unique one.
    /// </summary>
    public Sprite[] clothTypeSp = new Sprite[4];
    public Sprite[] isWearableSp = new Sprite[2];

    [Header("inventoryCloth")]
    public GameObject inventoryClothPopupObj;
    public Button inventoryClothMenuBt;
    public GridLayoutGroup inventoryClothGrid;
    public Text clothNameTx;
    public Text clothEffectTx;
    /// <summary>
    /// Inventory index of the item picked for selling, or -1 when nothing is picked;
    /// SellBt_Interactable reads it to enable the sell button.
    /// </summary>
    public int sellItemIndex = 0;

    [Header("inventoryClothItem")]
    public GameObject inventoryClothItemPrefab;
    public GameObject selectClothFrame;
    /// <summary>
    /// Two hundred slots; clothCode -1 marks an empty slot. stateNum is -1 when free, 0 when worn
    /// by a character and 1 when queued for sale.
    /// </summary>
    public InventoryClothItem[] inventoryClothItemArr = new InventoryClothItem[200];

    [Header("makingCloth")]
    public Toggle makingToggle;
    public GameObject makingPopupObj;
    public Button makingClothBt;
    public Text makingClothExpTx;
    /// <summary>
    /// Selected making slot (0 to 2) and selected design, each -1 when nothing is chosen;
    /// MakingClothBt_Interactable checks both before it indexes any array with them.
    /// </summary>
    int makingCharacterIndex = -1;
    int makingMenuIndex = -1;

    [Header("makingCharacterList")]
    public GameObject selectMakingClothCharacterFrame;
    /// <summary>
    /// Three making slots; slot a lines up with characterManager.allocationCharacterNumArr[a + 6],
    /// as CloseMakingPopup and the three coroutines show.
    /// </summary>
    public MakingClothCharacterMenu[] makingClothCharacterArr = new MakingClothCharacterMenu[3];
    public float[] makingClothRemainTimeArr = new float[3]; // 남은 생산 시간
    public Text[] makingClothTimeTx = new Text[3];

    /// <summary>
    /// Sales queue with its front at index 0; ArrangeSalesClothQueue keeps the used entries packed
    /// forward so that PopSalesClothQueue only ever reads entry 0.
    /// </summary>
    public SalesClothItem[] salesClothQueue = new SalesClothItem[5];

    /// <summary>
    /// Required user level for each group of three designs, read as limitLvs[code / 3]; its 25
    /// entries cover the 75 design codes.
    /// </summary>
    int[] limitLvs = new int[] { 1, 4, 8, 12, 16, 21, 25, 29, 33, 37, 41, 45, 49, 53, 57, 61, 65, 69, 73, 77, 81, 85, 89, 93, 97 };

    [Header("sellCloth")]
    public Button sellClothBt;

    [Header("tutorialArrow")]
    public Image[] tutorialArrow = new Image[3];


    /// <summary>
    /// One coroutine handle per making slot; a non-null handle means that slot's timer is running,
    /// and the Start methods refuse to begin a second one.
    /// </summary>
    IEnumerator mc0;
    IEnumerator mc1;
    IEnumerator mc2;

    /// <summary>
    /// Forwards to GetCloth and discards the returned slot index.
    /// </summary>
    public void TestGetCloth(int code)
    {
        GetCloth(code);
    }

    #region Ini
    /// <summary>
    /// Order matters: effect data is filled first, and CreateClothMenu then copies names, sprites,
    /// costs and types out of clothItemInfo into each menu.
    /// </summary>
    public void Ini()
    {
        ClothEffectIni();   //옷 효과 데이터 Ini

        CreateInventoryClothItem(); //인벤토리 만들기
        CreateClothMenu();  //설계도 담는 메뉴 만들기
    }

    /// <summary>
    /// Reads inventory and design-level values that LoadData fills in, then redraws the inventory,
    /// the sales queue and the design menus, and rebuilds the character links.
    /// </summary>
    public void Setting()
    {

        selectMenuFrame.gameObject.SetActive(false);
        selectMakingClothCharacterFrame.gameObject.SetActive(false);

        for (int a = 0; a < inventoryClothItemArr.Length; a++)
        {
            // stateNum is not saved, so a worn state is rebuilt here from the saved characterCode:
            // any slot tied to a character is marked 0 before it is drawn.
            if (inventoryClothItemArr[a].characterCode > -1)
            {
                inventoryClothItemArr[a].stateNum = 0;
            }
            inventoryClothItemArr[a].Display();

        }

        for (int a = 0; a < salesClothQueue.Length; a++)
        {
            salesClothQueue[a].Display();
        }
        ClothMenuDisplay(); //설계도 만들기
        CharacterInventoryIndex_Ini();
    }

    /// <summary>
    /// Counts the occupied slots and returns true while there is still room. With all 200 slots
    /// taken it returns false; with 199 taken it returns true.
    /// </summary>
    public bool CheckIsFullInventory()
    {
        int clothCount = 0;
        for (int a = 0; a < inventoryClothItemArr.Length; a++)
        {
            if (inventoryClothItemArr[a].clothCode > -1)
            {
                clothCount++;
            }
        }
        if (clothCount < 200)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    #region Inventory
    public void OpenInventoryClothObj()
    {
        // Clearing the selection first leaves the sell button disabled until an item is picked
        // again.
        sellItemIndex = -1;
        SellBt_Interactable();
        selectClothFrame.gameObject.SetActive(false);
        inventoryClothPopupObj.SetActive(true);
    }

    public void CloseInventoryClothPopup()
    {
        inventoryClothPopupObj.SetActive(false);        
    }
    #endregion


    /// <summary>
    /// Fills every design's effect ranges, unique flag and wearability from its code alone; names,
    /// sprites and costs come from the assigned ClothItemInfo objects.
    /// </summary>
    private void ClothEffectIni()
    {
        int specialClothCode = 0;
        // Minimum effects rise by 0.02 per band, and the bands cover one, two or three codes in
        // turn. For example, code 0 gets 1.00, codes 1 and 2 get 1.02, and code 10 gets 1.12.
        for (int a = 0; a < 75; a++)
        {

            clothItemInfo[a].clothCode = a;
            if (a == 0)
            {
                clothItemInfo[a].minEffectValue = 1.00f;                
            }
            else if (0 < a && a <= 2)
            {
                clothItemInfo[a].minEffectValue = 1.02f;                
            }
            else if (a == 3)
            {
                clothItemInfo[a].minEffectValue = 1.04f;                
            }
            else if (3 < a && a <= 6)
            {
                clothItemInfo[a].minEffectValue = 1.06f;                
            }
            else if (6 < a && a <= 8)
            {
                clothItemInfo[a].minEffectValue = 1.08f;                
            }
            else if (a == 9)
            {
                clothItemInfo[a].minEffectValue = 1.10f;                
            }
            else if (9 < a && a <= 11)
            {
                clothItemInfo[a].minEffectValue = 1.12f;                
            }
            else if (11 < a && a <= 14)
            {
                clothItemInfo[a].minEffectValue = 1.14f;                
            }
            else if (a == 15)
            {
                clothItemInfo[a].minEffectValue = 1.16f;                
            }
            else if (15 < a && a <= 17)
            {
                clothItemInfo[a].minEffectValue = 1.18f;                
            }
            else if (a == 18)
            {
                clothItemInfo[a].minEffectValue = 1.20f;                
            }
            else if (18 < a && a <= 21)
            {
                clothItemInfo[a].minEffectValue = 1.22f;                
            }
            else if (21 < a && a <= 23)
            {
                clothItemInfo[a].minEffectValue = 1.24f;                
            }
            else if (a == 24)
            {
                clothItemInfo[a].minEffectValue = 1.26f;                
            }

            else if (24 < a && a <= 26)
            {
                clothItemInfo[a].minEffectValue = 1.28f;                
            }
            else if (26 < a && a <= 29)
            {
                clothItemInfo[a].minEffectValue = 1.30f;                
            }
            else if (a == 30)
            {
                clothItemInfo[a].minEffectValue = 1.32f;                
            }
            else if (30 < a && a <= 32)
            {
                clothItemInfo[a].minEffectValue = 1.34f;                
            }
            else if (a == 33)
            {
                clothItemInfo[a].minEffectValue = 1.36f;                
            }
            else if (33 < a && a <= 36)
            {
                clothItemInfo[a].minEffectValue = 1.38f;                
            }
            else if (36 < a && a <= 38)
            {
                clothItemInfo[a].minEffectValue = 1.40f;                
            }
            else if (a == 39)
            {
                clothItemInfo[a].minEffectValue = 1.42f;                
            }
            else if (39 < a && a <= 41)
            {
                clothItemInfo[a].minEffectValue = 1.44f;                
            }
            else if (41 < a && a <= 44)
            {
                clothItemInfo[a].minEffectValue = 1.46f;                
            }
            else if (a == 45)
            {
                clothItemInfo[a].minEffectValue = 1.48f;                
            }
            else if (45 < a && a <= 47)
            {
                clothItemInfo[a].minEffectValue = 1.50f;                
            }
            else if (a == 48)
            {
                clothItemInfo[a].minEffectValue = 1.52f;                
            }
            else if (48 < a && a <= 51)
            {
                clothItemInfo[a].minEffectValue = 1.54f;                
            }
            else if (51 < a && a <= 53)
            {
                clothItemInfo[a].minEffectValue = 1.56f;                
            }
            else if (a == 54)
            {
                clothItemInfo[a].minEffectValue = 1.58f;                
            }
            else if (54 < a && a <= 56)
            {
                clothItemInfo[a].minEffectValue = 1.60f;                
            }
            else if (56 < a && a <= 59)
            {
                clothItemInfo[a].minEffectValue = 1.62f;                
            }
            else if (a == 60)
            {
                clothItemInfo[a].minEffectValue = 1.64f;                
            }
            else if (60 < a && a <= 62)
            {
                clothItemInfo[a].minEffectValue = 1.66f;                
            }
            else if (a == 63)
            {
                clothItemInfo[a].minEffectValue = 1.68f;                
            }
            else if (63 < a && a <= 66)
            {
                clothItemInfo[a].minEffectValue = 1.70f;                
            }
            else if (66 < a && a <= 68)
            {
                clothItemInfo[a].minEffectValue = 1.72f;                
            }
            else if (a == 69)
            {
                clothItemInfo[a].minEffectValue = 1.74f;                
            }
            else if (69 < a && a <= 71)
            {
                clothItemInfo[a].minEffectValue = 1.76f;                
            }
            else if (71 < a && a <= 74)
            {
                clothItemInfo[a].minEffectValue = 1.78f;                
            }
            // Each range is 0.04 wide; code 10 spans 1.12 to 1.16 before the subtraction below.
            clothItemInfo[a].maxEffectValue = clothItemInfo[a].minEffectValue + 0.04f;

            // Ten unique codes; specialClothCode counts them in order, so each later unique design
            // gets an experience range 0.02 higher. Code 6 is the first (1.00 to 1.04), and code
            // 73 is the tenth, getting 1.18 to 1.22.
            if (a == 6 || a == 13 || a == 21 || a == 28 || a == 36 || a == 43 || a == 51 || a == 58 || a == 66 || a == 73)
            {
                clothItemInfo[a].isUnique = true;
                clothItemInfo[a].minExpEffectValue = 1.00f + (0.02f * specialClothCode);
                clothItemInfo[a].maxExpEffectValue = clothItemInfo[a].minExpEffectValue + 0.04f;
                specialClothCode++;
            }
            else
            {
                clothItemInfo[a].isUnique = false;
                // Non-unique designs get an empty experience range, so after the subtraction below
                // both ends are 0 and GetCloth always rolls 0 for them.
                clothItemInfo[a].minExpEffectValue = 1.00f;
                clothItemInfo[a].maxExpEffectValue = 1.00f;
            }

            // C# remainder keeps the sign of the left side, so (0 - 2) % 3 is -2 and (1 - 2) % 3
            // is -1; codes 0 and 1 stay wearable. Codes 2, 5, 8 and so on up to 74 cannot be worn.
            if (a == 2 || ((a - 2) % 3) == 0)
            {
                clothItemInfo[a].isWearable = false;
            }
            else
            {
                clothItemInfo[a].isWearable = true;
            }


            // Stores each value as the increase above 1, so code 10 ends up with 0.12 to 0.16;
            // ClothItemInfoString shows that as 12% ~ 16%.
            clothItemInfo[a].minEffectValue -= 1;
            clothItemInfo[a].maxEffectValue -= 1;
            clothItemInfo[a].minExpEffectValue -= 1;
            clothItemInfo[a].maxExpEffectValue -= 1;
        }
    }
    /// <summary>
    /// Creates one prefab copy per slot under the inventory grid and gives each its index and a
    /// link back to this manager, which the slots need when they call in.
    /// </summary>
    private void CreateInventoryClothItem()
    {
        GameObject temp;
        for (int a = 0; a < inventoryClothItemArr.Length; a++)
        {
            temp = Instantiate(inventoryClothItemPrefab, inventoryClothGrid.transform);
            inventoryClothItemArr[a] = temp.GetComponent<InventoryClothItem>();
            inventoryClothItemArr[a].index = a;
            inventoryClothItemArr[a].clothManager = this;
            inventoryClothItemArr[a].isWearableSp.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Creates the 75 design menus in code order, so clothMenuList[a] always describes design a.
    /// </summary>
    private void CreateClothMenu()
    {
        GameObject temp;
        int limitNumber = 0;
        for (int a = 0; a < 75; a++)
        {
            temp = Instantiate(clothDesignMenuPrefab, clothDesignGrid.transform);
            clothMenuList.Add(temp.GetComponent<ClothDesignMenu>());
            clothMenuList[a].index = a;
            clothMenuList[a].clothManager = this;
            clothMenuList[a].clothName = clothItemInfo[a].clothName;
            clothMenuList[a].clothSp = clothItemInfo[a].clothSp;
            clothMenuList[a].clothDesignCost = clothItemInfo[a].designCost;
            clothMenuList[a].clothType = clothItemInfo[a].clothType;

            // Integer division groups codes by three: code 7 gives 7 / 3 = 2 and limitLvs[2] = 8,
            // and code 74 gives 24, which is the last entry, 97.
            limitNumber = a / 3;
            clothMenuList[a].limitLv = limitLvs[limitNumber];
        }
    }

    /// <summary>
    /// For each slot worn by a character, writes the slot index and its rolled effects into that
    /// character's arrays at the cloth's type position. For example, slot 12 holding a type-1
    /// design worn by character 3 sets characterInfo[3].inventoryIndex[1] = 12.
    /// </summary>
    private void CharacterInventoryIndex_Ini()
    {
        int clothCode = -1;
        int characterCode = -1;
        for(int a = 0; a < inventoryClothItemArr.Length; a++)
        {
            clothCode = inventoryClothItemArr[a].clothCode;
            characterCode = inventoryClothItemArr[a].characterCode;
            if(clothCode > -1 && characterCode > -1)
            {
                characterManager.characterInfo[characterCode].inventoryIndex[clothItemInfo[clothCode].clothType] = a;
                characterManager.characterInfo[characterCode].clothEffectsArr[clothItemInfo[clothCode].clothType] = inventoryClothItemArr[a].effectValue;
                characterManager.characterInfo[characterCode].clothExpEffectArr[clothItemInfo[clothCode].clothType] = inventoryClothItemArr[a].expEffectValue;
            }
        }
    }
    #endregion

    #region Making
    /// <summary>
    /// Acts only when the toggle turns on. It clears the character choice so the base making time
    /// is shown, then selects design 0 through ClickMenu.
    /// </summary>
    public void MakingToggle()
    {
        if (makingToggle.isOn)
        {
            makingCharacterIndex = -1;
            // Other popups are closed before this one is filled and shown.
            saveLoad.CloseAllPopup();
            DisplayMakingClothCharacterList();
            ClothDesignToggle(0);
            MakingClothBt_Interactable();
            BuyClothDesignBt_Interactables();
            makingMenuIndex = 0;
            ClickMenu(0);

            // Timer texts are cleared here; a running coroutine writes its own text again on its
            // next one-second tick.
            for (int a = 0; a < makingClothTimeTx.Length; a++)
            {
                makingClothTimeTx[a].text = string.Empty;
            }
            makingClothExpTx.gameObject.SetActive(false);
            makingPopupObj.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the popup and its selection details, then releases idle slots whose shown character no
    /// longer matches the allocation entry at a + 6.
    /// </summary>
    public void CloseMakingPopup()
    {
        makingPopupObj.SetActive(false);
        for (int a = 0; a < clothMaterialImg.Length; a++)
        {
            clothMaterialImg[a].gameObject.SetActive(false);
            clothMaterialCountTx[a].text = string.Empty;
        }
        selectClothImg.gameObject.SetActive(false);
        selectClothNameTx.text = string.Empty;
        selectMakingTimeTx.gameObject.SetActive(false);
        selectMenuFrame.gameObject.SetActive(false);
        selectMakingClothCharacterFrame.gameObject.SetActive(false);

        for(int a = 0; a < makingClothCharacterArr.Length; a++)
        {
            // A slot with a running timer (remaining time above 0) keeps its character even when
            // the allocation has changed.
            if (makingClothCharacterArr[a].characterPoolingItem != null && makingClothRemainTimeArr[a] <= 0 &&
                makingClothCharacterArr[a].characterPoolingItem.characterCode != characterManager.allocationCharacterNumArr[a + 6])
            {
                Debug.Log("clothPopup = " + makingClothCharacterArr[a].characterPoolingItem.characterCode);
                makingClothCharacterArr[a].characterCode = -1;
            }
        }
    }
    #region Making Cloth
    /// <summary>
    /// Copies each design's owned level into its menu before redrawing, so it must run after
    /// LoadData and after any change to clothItemInfo[a].lv.
    /// </summary>
    public void ClothMenuDisplay()
    {
        for (int a = 0; a < clothMenuList.Count; a++)
        {
            clothMenuList[a].lv = clothItemInfo[a].lv;
            clothMenuList[a].Display();
        }
    }

    /// <summary>
    /// Acts only for the toggle that is now on; every menu whose clothType equals num is shown and
    /// all the others are hidden.
    /// </summary>
    public void ClothDesignToggle(int num)
    {
        if (clothTypeToggle[num].isOn)
        {
            for (int a = 0; a < clothMenuList.Count; a++)
            {
                if (clothMenuList[a].clothType == num)
                {
                    clothMenuList[a].gameObject.SetActive(true);
                }
                else
                {
                    clothMenuList[a].gameObject.SetActive(false);
                }
            }
            // Puts the grid back at the same fixed position whenever a type is shown.
            clothDesignGrid.transform.position = new Vector2(360, -1600);
        }
    }

    /// <summary>
    /// Moves the selection frame under the clicked menu entry and fills in the design's name,
    /// image, sale price, making time and material needs.
    /// </summary>
    public void ClickMenu(int num)
    {
        // Reparenting and then zeroing the local position makes the frame sit exactly over the
        // chosen entry.
        selectMenuFrame.transform.parent = clothMenuList[num].transform;
        selectMenuFrame.transform.localPosition = new Vector2(0, 0);
        selectMenuFrame.gameObject.SetActive(true);

        selectClothNameTx.text = clothItemInfo[num].clothName;
        selectClothImg.sprite = clothItemInfo[num].clothSp;
        selectClothImg.SetNativeSize();
        selectClothImg.gameObject.SetActive(true);
        clothSalesCostTx.text = saveLoad.calculator.ChangeNumber(clothItemInfo[num].salesCost);

        int makingTime = 0;
        // With no character or no menu selected, the base time is shown. Otherwise the time is
        // divided by the character's making effect.
        if(makingMenuIndex == -1 || makingCharacterIndex == -1)
        {
            makingTime = (int)clothItemInfo[num].makingTime;
        }
        else
        {
            Debug.Log(makingClothCharacterArr[makingCharacterIndex].characterCode + "       " + makingCharacterIndex + "  /   " + makingMenuIndex);
            if (makingClothCharacterArr[makingCharacterIndex].characterCode > -1)
            {
                // Base time divided by the character's making effect, truncated to whole seconds;
                // for example, 120 seconds with an effect of 1.5 shows 80.
                makingTime = (int)(clothItemInfo[num].makingTime / characterManager.CharacterEffect_Making(makingClothCharacterArr[makingCharacterIndex].characterCode, (int)jobNumClass.jobNum.Clothes_Making));
            }
            else
            {
                Debug.Log(num + "    Error = " + makingClothCharacterArr[makingCharacterIndex].characterCode);
            }
        }
        selectMakingTimeTx.text = saveLoad.calculator.TimeTextIncludeHour(makingTime);
        selectMakingTimeTx.gameObject.SetActive(true);

        // makingMenuIndex is updated only after the time above is worked out, so that check uses
        // the earlier selection, which only has to be other than -1.
        makingMenuIndex = num;
        int materialCode = -1;
        for (int a = 0; a < clothMaterialImg.Length; a++)
        {
            // Only requirement entries with a count above zero get a row. The count turns white
            // when the stock covers it and red when it does not.
            if (clothItemInfo[num].needMaterialCounts[a] > 0)
            {
                clothMaterialCountTx[a].text = "x" + clothItemInfo[num].needMaterialCounts[a];
                materialCode = clothItemInfo[num].needMaterialIndex[a];
                if (clothItemInfo[num].needMaterialCounts[a] <= materialManager.materialItemInfo[materialCode].materialCount)
                {
                    clothMaterialCountTx[a].color = new Color(1, 1, 1);
                }
                else
                {
                    clothMaterialCountTx[a].color = new Color(0.886f, 0.129f, 0.129f);
                }
                clothMaterialImg[a].sprite = materialManager.materialItemInfo[materialCode].materialSp;
                clothMaterialImg[a].SetNativeSize();
                clothMaterialImg[a].gameObject.SetActive(true);
            }
            else
            {
                clothMaterialCountTx[a].text = string.Empty;
                clothMaterialImg[a].gameObject.SetActive(false);
            }
        }
        // Run last, because the button depends on the menu index just set.
        MakingClothBt_Interactable();
    }

    /// <summary>
    /// A design's buy button is enabled only when the design is not yet owned (level 0), the user
    /// level reaches its limitLv and the gold covers designCost. A design with limit 8 stays
    /// disabled at user level 7 whatever the gold.
    /// </summary>
    public void BuyClothDesignBt_Interactables()
    {
        for (int a = 0; a < 75; a++)
        {
            if (clothItemInfo[a].lv == 0)
            {
                if (clothMenuList[a].limitLv <= saveLoad.main.UserLv)
                {
                    if (GameManager.gameManager.CheckGold(clothItemInfo[a].designCost))
                    {
                        clothMenuList[a].buyClothDesignBt.interactable = true;
                    }
                    else
                    {
                        clothMenuList[a].buyClothDesignBt.interactable = false;
                    }
                }
                else
                {
                    clothMenuList[a].buyClothDesignBt.interactable = false;
                }
            }
            else
            {
                clothMenuList[a].buyClothDesignBt.interactable = false;
            }
        }
    }
    #endregion

    #region Making ClothCharacter
    /// <summary>
    /// Selecting a slot re-runs ClickMenu when a design is chosen, so the shown time is
    /// recalculated with that slot's character; otherwise only the button state is refreshed.
    /// </summary>
    public void ClickMakingCharacter(int num)
    {
        makingCharacterIndex = num;
        selectMakingClothCharacterFrame.transform.parent = makingClothCharacterArr[num].transform;
        selectMakingClothCharacterFrame.transform.localPosition = new Vector2(0, 0);

        selectMakingClothCharacterFrame.gameObject.SetActive(true);
        if (makingMenuIndex > -1)
        {
            ClickMenu(makingMenuIndex);
        }
        else
        {
            MakingClothBt_Interactable();
        }
    }

    /// <summary>
    /// Assigns waiting characters to making slots that have no pooled character, then redraws all
    /// three slots.
    /// </summary>
    public void DisplayMakingClothCharacterList()
    {
        // Counts the slots already holding a pooled character; with all three held, the refill is
        // skipped and only the redraw runs.
        int count = 0;
        for(int a = 0; a < makingClothCharacterArr.Length; a++)
        {
            if(makingClothCharacterArr[a].characterPoolingItem != null)
            {
                count++;
            }
        }

        // Position in materialManager.characterWaitingList; it advances only when an entry is
        // actually placed, so the waiting list is used in order.
        int watingCount = 0;

        // Free making slots are filled from the waiting list while any slot is free; a slot that
        // holds a pooled character keeps it. Inactive waiting entries leave a slot empty without
        // using up a waiting character.
        if(count < 3)
        {
            for(int a = 0; a < 3; a++)
            {
                if(makingClothCharacterArr[a].characterPoolingItem != null)
                {
                    continue;
                }
                if(materialManager.characterWaitingList.Count > watingCount)
                {
                    if (materialManager.characterWaitingList[watingCount].gameObject.activeSelf)
                    {
                        makingClothCharacterArr[a].characterCode = materialManager.characterWaitingList[watingCount].characterCode;
                        watingCount++;
                    }
                    else
                    {
                        makingClothCharacterArr[a].characterCode = -1;
                    }
                }
                else
                {
                    makingClothCharacterArr[a].characterCode = -1;
                }
            }
        }

        for(int a = 0; a < makingClothCharacterArr.Length; a++)
        {
            makingClothCharacterArr[a].Display();
        }
    }

    /// <summary>
    /// Starts disabled and is enabled only if every condition holds. The &amp;&amp; order keeps the
    /// -1 checks ahead of the array accesses that use those indexes.
    /// </summary>
    public void MakingClothBt_Interactable()
    {
        makingClothBt.interactable = false;
        if(makingMenuIndex > -1 && clothMenuList[makingMenuIndex].limitLv <= saveLoad.main.UserLv && clothItemInfo[makingMenuIndex].lv > 0 && CheckClothMaterialCount(makingMenuIndex) && makingCharacterIndex > -1 && makingClothRemainTimeArr[makingCharacterIndex] <= 0)
        {
            makingClothBt.interactable = true;
        }
    }

    /// <summary>
    /// Returns true only when all six requirement entries are covered by stock. A requirement of
    /// zero counts as covered whenever the stock is zero or more, and five of six met gives a sum
    /// of 5, which returns false.
    /// </summary>
    bool CheckClothMaterialCount(int clothCode)
    {
        int[] clothMaterialCounts = new int[6];
        int materialCode = -1;
        int clothMaterialCount = 0;
        for (int a = 0; a < clothItemInfo[clothCode].needMaterialIndex.Length; a++)
        {
            materialCode = clothItemInfo[clothCode].needMaterialIndex[a];
            if (materialManager.materialItemInfo[materialCode].materialCount >= clothItemInfo[clothCode].needMaterialCounts[a])
            {
                clothMaterialCounts[a] = 1;
            }
            else
            {
                clothMaterialCounts[a] = 0;
            }
            clothMaterialCount += clothMaterialCounts[a];
        }
        if (clothMaterialCount == 6)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Does nothing unless the materials are still covered. Otherwise it fills the slot's
    /// character, spends materials, sets the timer, starts that slot's coroutine and clears both
    /// selections.
    /// </summary>
    public void MakingCloth()
    {
        Debug.Log("cloth bt   " + makingMenuIndex + "   " + makingCharacterIndex);
        if (CheckClothMaterialCount(makingMenuIndex))
        {
            // A slot with no pooled character takes one from the waiting list first, because the
            // next line reads characterPoolingItem.characterCode.
            if(makingClothCharacterArr[makingCharacterIndex].characterPoolingItem == null)
            {
                materialManager.PopWatingItem(2, makingCharacterIndex);                
            }
            makingClothCharacterArr[makingCharacterIndex].characterCode = makingClothCharacterArr[makingCharacterIndex].characterPoolingItem.characterCode;
            for (int a = 0; a < clothItemInfo[makingMenuIndex].needMaterialIndex.Length; a++)
            {
                // Subtracts each required count by passing it as a negative amount.
                materialManager.SetMaterialCount(clothItemInfo[makingMenuIndex].needMaterialCodes[a], -clothItemInfo[makingMenuIndex].needMaterialCounts[a]);
            }
            makingClothCharacterArr[makingCharacterIndex].clothCode = makingMenuIndex;

            selectMenuFrame.gameObject.SetActive(false);
            selectMakingClothCharacterFrame.gameObject.SetActive(false);
            // Remaining seconds are making time divided by the character's making effect, kept as
            // a float; for example, 120 seconds at an effect of 1.5 gives 80.
            makingClothRemainTimeArr[makingCharacterIndex] = clothItemInfo[makingMenuIndex].makingTime / characterManager.CharacterEffect_Making(makingClothCharacterArr[makingCharacterIndex].characterPoolingItem.characterCode, (int)jobNumClass.jobNum.Clothes_Making);
            // Each slot has its own coroutine and handle, so up to three jobs can run at once.
            if(makingCharacterIndex == 0)
            {
                StartMakingClothCoroutine0();
            }
            else if(makingCharacterIndex == 1)
            {
                StartMakingClothCoroutine1();
            }
            else if (makingCharacterIndex == 2)
            {
                StartMakingClothCoroutine2();
            }
            makingClothCharacterArr[makingCharacterIndex].Display();
            // Selections are reset after the slot is drawn, and the button then turns off because
            // makingMenuIndex is -1.
            makingCharacterIndex = -1;
            makingMenuIndex = -1;
            MakingClothBt_Interactable();
        }
    }

    /// <summary>
    /// Switching the object off and then on makes Unity run its disable and enable again even if it
    /// was already showing, so each new gain is shown afresh.
    /// </summary>
    void DisplayMakingClothExpTx(int exp)
    {
        makingClothExpTx.text = "Exp +" + exp;
        makingClothExpTx.gameObject.SetActive(false);
        makingClothExpTx.gameObject.SetActive(true);
    }

    /// <summary>
    /// Starts only if no job for slot 0 is running. The character's state is updated to 0 before
    /// the timer starts.
    /// </summary>
    void StartMakingClothCoroutine0()
    {
        if (mc0 == null)
        {
            characterManager.UpdateCharacterState(makingClothCharacterArr[0].characterPoolingItem.characterCode, 0);
            mc0 = MakingClothCoroutine0();
            StartCoroutine(mc0);
        }
    }

    void StopMakingClothCoroutine0()
    {
        if (mc0 != null)
        {
            StopCoroutine(mc0);
            mc0 = null;
        }
    }
    /// <summary>
    /// Counts down one second per tick and then finishes the job. A timer that starts at 3.5 reads
    /// 2.5, 1.5, 0.5 and -0.5, so the job ends after four ticks.
    /// </summary>
    IEnumerator MakingClothCoroutine0()
    {
        while (makingClothRemainTimeArr[0] > 0)
        {
            yield return new WaitForSeconds(1);
            makingClothRemainTimeArr[0] -= 1;
            makingClothTimeTx[0].text = saveLoad.calculator.TimeTextIncludeHour((int)makingClothRemainTimeArr[0]);
        }
        makingClothTimeTx[0].text = string.Empty;
        // The user gains experience from the design table, while the character's amount comes from
        // characterManager.CharacterExp_MakingCloth. The text shows the design's
        // characterMakingExp truncated to an integer.
        saveLoad.main.GetUserExp(clothItemInfo[makingClothCharacterArr[0].clothCode].userMakingExp);
        
        // The codes are read here, before the pooling item may be set to null below.
        int _characterCode = makingClothCharacterArr[0].characterPoolingItem.characterCode;
        int _clothCode = makingClothCharacterArr[0].clothCode;
        double characterExp = characterManager.CharacterExp_MakingCloth(_characterCode, _clothCode);

        characterManager.GetCharacterExp(_characterCode, characterExp);
        DisplayMakingClothExpTx((int)clothItemInfo[makingClothCharacterArr[0].clothCode].characterMakingExp);

        // If allocation entry 6 has no character, the worker goes back to the waiting pool and the
        // slot is emptied; otherwise it stays and its state is set to 1.
        if (characterManager.allocationCharacterNumArr[6] == -1)
        {
            characterManager.UpdateCharacterState(makingClothCharacterArr[0].characterPoolingItem.characterCode, -1);
            materialManager.PushWaitingPooling(makingClothCharacterArr[0].characterPoolingItem);
            makingClothCharacterArr[0].characterPoolingItem = null;
        }
        else
        {
            characterManager.UpdateCharacterState(makingClothCharacterArr[0].characterPoolingItem.characterCode, 1);
        }

        makingClothCharacterArr[0].Display();
        makingClothCharacterArr[0].characterCode = -1;
        // The made-before flag and the new inventory item both need clothCode, so they must come
        // before it is reset to -1.
        SetWasMaking(makingClothCharacterArr[0].clothCode);
        GetCloth(makingClothCharacterArr[0].clothCode);
        makingClothCharacterArr[0].clothCode = -1;
        // Refills the now free slot from the waiting list, and the handle is cleared last so a new
        // job can start.
        DisplayMakingClothCharacterList();
        mc0 = null;
    }

    /// <summary>
    /// Same as slot 0, using handle mc1 and slot 1.
    /// </summary>
    void StartMakingClothCoroutine1()
    {
        if (mc1 == null)
        {
            characterManager.UpdateCharacterState(makingClothCharacterArr[1].characterPoolingItem.characterCode, 0);
            mc1 = MakingClothCoroutine1();
            StartCoroutine(mc1);
        }
    }

    void StopMakingClothCoroutine1()
    {
        if (mc1 != null)
        {
            StopCoroutine(mc1);
            mc1 = null;
        }
    }
    /// <summary>
    /// Same countdown and finish as slot 0, but for slot 1, checking allocation entry 7.
    /// </summary>
    IEnumerator MakingClothCoroutine1()
    {
        while (makingClothRemainTimeArr[1] > 0)
        {
            yield return new WaitForSeconds(1);
            makingClothRemainTimeArr[1] -= 1;
            makingClothTimeTx[1].text = saveLoad.calculator.TimeTextIncludeHour((int)makingClothRemainTimeArr[1]);
        }
        makingClothTimeTx[1].text = string.Empty;
        saveLoad.main.GetUserExp(clothItemInfo[makingClothCharacterArr[1].clothCode].userMakingExp);

        int _characterCode = makingClothCharacterArr[1].characterPoolingItem.characterCode;
        int _clothCode = makingClothCharacterArr[1].clothCode;
        double characterExp = characterManager.CharacterExp_MakingCloth(_characterCode, _clothCode);

        Debug.Log(_characterCode + " makingClothExp1 = " + characterExp);
        characterManager.GetCharacterExp(_characterCode, characterExp);
        DisplayMakingClothExpTx((int)clothItemInfo[makingClothCharacterArr[1].clothCode].characterMakingExp);
        if (characterManager.allocationCharacterNumArr[7] == -1)
        {
            characterManager.UpdateCharacterState(makingClothCharacterArr[1].characterPoolingItem.characterCode, -1);
            materialManager.PushWaitingPooling(makingClothCharacterArr[1].characterPoolingItem);
            makingClothCharacterArr[1].characterPoolingItem = null;
        }
        else
        {
            characterManager.UpdateCharacterState(makingClothCharacterArr[1].characterPoolingItem.characterCode, 1);
        }

        makingClothCharacterArr[1].Display();
        makingClothCharacterArr[1].characterCode = -1;

        SetWasMaking(makingClothCharacterArr[1].clothCode);
        GetCloth(makingClothCharacterArr[1].clothCode);
        makingClothCharacterArr[1].clothCode = -1;
        DisplayMakingClothCharacterList();
        mc1 = null;
    }

    /// <summary>
    /// Same as slot 0, using handle mc2 and slot 2.
    /// </summary>
    void StartMakingClothCoroutine2()
    {
        if (mc2 == null)
        {
            characterManager.UpdateCharacterState(makingClothCharacterArr[2].characterPoolingItem.characterCode, 0);
            mc2 = MakingClothCoroutine2();
            StartCoroutine(mc2);
        }
    }

    void StopMakingClothCoroutine2()
    {
        if (mc2 != null)
        {
            StopCoroutine(mc2);
            mc2 = null;
        }
    }
    /// <summary>
    /// Same countdown and finish as slot 0, but for slot 2, checking allocation entry 8.
    /// </summary>
    IEnumerator MakingClothCoroutine2()
    {
        while (makingClothRemainTimeArr[2] > 0)
        {
            yield return new WaitForSeconds(1);
            makingClothRemainTimeArr[2] -= 1;
            makingClothTimeTx[2].text = saveLoad.calculator.TimeTextIncludeHour((int)makingClothRemainTimeArr[2]);
        }
        makingClothTimeTx[2].text = string.Empty;
        saveLoad.main.GetUserExp(clothItemInfo[makingClothCharacterArr[2].clothCode].userMakingExp);

        int _characterCode = makingClothCharacterArr[2].characterPoolingItem.characterCode;
        int _clothCode = makingClothCharacterArr[2].clothCode;
        double characterExp = characterManager.CharacterExp_MakingCloth(_characterCode, _clothCode);

        Debug.Log(_characterCode + " makingClothExp2 = " + characterExp);
        characterManager.GetCharacterExp(_characterCode, characterExp);
        DisplayMakingClothExpTx((int)clothItemInfo[makingClothCharacterArr[2].clothCode].characterMakingExp);
        if (characterManager.allocationCharacterNumArr[8] == -1)
        {
            characterManager.UpdateCharacterState(makingClothCharacterArr[2].characterPoolingItem.characterCode, -1);
            materialManager.PushWaitingPooling(makingClothCharacterArr[2].characterPoolingItem);
            makingClothCharacterArr[2].characterPoolingItem = null;
        }
        else
        {
            characterManager.UpdateCharacterState(makingClothCharacterArr[2].characterPoolingItem.characterCode, 1);
        }

        makingClothCharacterArr[2].Display();
        makingClothCharacterArr[2].characterCode = -1;

        SetWasMaking(makingClothCharacterArr[2].clothCode);
        GetCloth(makingClothCharacterArr[2].clothCode);
        makingClothCharacterArr[2].clothCode = -1;
        DisplayMakingClothCharacterList();
        mc2 = null;
    }
    #endregion
    #endregion

    #region SellCloth
    /// <summary>
    /// Selling is allowed only for a picked item whose state is -1, so worn items (0) and items
    /// already queued (1) cannot be queued.
    /// </summary>
    void SellBt_Interactable()
    {
        if (sellItemIndex == -1)
        {
            sellClothBt.interactable = false;
        }
        else if (inventoryClothItemArr[sellItemIndex].stateNum == -1)
        {
            sellClothBt.interactable = true;
        }
        else
        {
            sellClothBt.interactable = false;
        }
    }

    /// <summary>
    /// A null argument clears the selection and the texts. Otherwise it shows the item's details,
    /// with effects as whole percentages: an effectValue of 0.137 shows as 14.
    /// </summary>
    public void SelectedInventoryClothItemInfo(InventoryClothItem inven)
    {
        string effectText = string.Empty;
        if (inven != null)
        {
            sellItemIndex = inven.index;
            clothNameTx.text = "옷 이름 : " + clothItemInfo[inven.clothCode].clothName;
            if (clothItemInfo[inven.clothCode].isWearable)
            {
                effectText = "생산속도 : " + (inventoryClothItemArr[sellItemIndex].effectValue * 100).ToString("F0") + "%" +
                    "\n경험치 : " + (inventoryClothItemArr[sellItemIndex].expEffectValue * 100).ToString("F0") + "%" +
                    "\n개수 : " + inven.clothCount + "개" +
                    "\n판매가격 : " + saveLoad.calculator.ChangeNumber(clothItemInfo[inven.clothCode].salesCost) + " 원";
            }
            else
            {
                effectText = "착용불가\n개수 : " + inven.clothCount + "개\n판매가격 : " + saveLoad.calculator.ChangeNumber(clothItemInfo[inven.clothCode].salesCost) + " 원";
            }
            clothEffectTx.text = effectText;
        }
        else
        {
            sellItemIndex = -1;
            clothNameTx.text = string.Empty;
            clothEffectTx.text = string.Empty;
        }
        SellBt_Interactable();
    }

    /// <summary>
    /// Builds the range text for a design from its table entry, such as 12% ~ 16% for code 10, and
    /// adds the experience range line only for unique designs.
    /// </summary>
    public string ClothItemInfoString(int clothCode)
    {
        string clothEffect = string.Empty;
        if (clothItemInfo[clothCode].isWearable)
        {
            clothEffect = "생산속도 " + (clothItemInfo[clothCode].minEffectValue * 100).ToString("F0") + "% ~ " + (clothItemInfo[clothCode].maxEffectValue * 100).ToString("F0") + "% 증가\n";
        }
        else
        {
            clothEffect = "착용 불가\n";
        }

        if (clothItemInfo[clothCode].isUnique)
        {
            clothEffect += "경험치" + (clothItemInfo[clothCode].minExpEffectValue * 100).ToString("F0") + "% ~ " + (clothItemInfo[clothCode].maxExpEffectValue * 100).ToString("F0") + "% 증가\n";
        }
        return clothEffect;
    }

    /// <summary>
    /// Adds one cloth of the given code and returns its slot, or -1 when there is neither a
    /// matching stack nor an empty slot.
    /// </summary>
    public int GetCloth(int code)
    {
        // Only clothes that cannot be worn stack; a wearable cloth never matches here, so it
        // always takes its own empty slot.
        int index = TheClothCodeIndex(code);
        if (index == -1)
        {
            index = TheEmptyIndex();
            // With all slots taken the cloth has no room and is not kept.
            if (index == -1)
            {
                return index;
            }
        }

        inventoryClothItemArr[index].clothCode = code;
        inventoryClothItemArr[index].clothCount += 1;

        // Each call rolls new values and overwrites the slot's previous ones, even when it adds to
        // an existing stack. Unity's float Random.Range includes both ends, so code 10 rolls a
        // value from 0.12 to 0.16.
        inventoryClothItemArr[index].effectValue = UnityEngine.Random.Range(clothItemInfo[code].minEffectValue, clothItemInfo[code].maxEffectValue);
        inventoryClothItemArr[index].expEffectValue = UnityEngine.Random.Range(clothItemInfo[code].minExpEffectValue, clothItemInfo[code].maxExpEffectValue);
        Debug.Log(code + "  get= " + inventoryClothItemArr[index].expEffectValue + "  / " +clothItemInfo[code].minExpEffectValue + "    /    " + clothItemInfo[code].maxExpEffectValue);
        // A newly added cloth is never worn.
        inventoryClothItemArr[index].characterCode = -1;

        SetCloth(index);
        inventoryClothItemArr[index].Display();
        // Keeps the wearing inventory's copy of this slot in step.
        wearingManager.AddWearingClothInventory(index);
        return index;
    }

    /// <summary>
    /// Finds the first slot already holding this code that cannot be worn, so such clothes share
    /// one stack.
    /// </summary>
    int TheClothCodeIndex(int code)
    {
        for (int a = 0; a < inventoryClothItemArr.Length; a++)
        {
            if (inventoryClothItemArr[a].clothCode == code && !clothItemInfo[inventoryClothItemArr[a].clothCode].isWearable)
            {
                return a;
            }
        }
        return -1;
    }

    /// <summary>
    /// First empty slot, marked by clothCode -1, or -1 if all are taken.
    /// </summary>
    int TheEmptyIndex()
    {
        for (int a = 0; a < inventoryClothItemArr.Length; a++)
        {
            if (inventoryClothItemArr[a].clothCode == -1)
            {
                return a;
            }
        }
        return -1;
    }

    /// <summary>
    /// Queues the picked item for sale and clears the selection, which also disables the sell
    /// button again.
    /// </summary>
    public void SellCloth()
    {
        Debug.Log("SellIndex = " + sellItemIndex);
        selectClothFrame.gameObject.SetActive(false);
        AddSalesClothQueue(sellItemIndex);
        sellItemIndex = -1;
        SellBt_Interactable();
    }

    /// <summary>
    /// First occupied slot at or after ind, or -1 if none follows.
    /// </summary>
    int NextIndex(int ind)
    {
        for (int a = ind; a < inventoryClothItemArr.Length; a++)
        {
            if (inventoryClothItemArr[a].clothCode != -1)
            {
                return a;
            }
        }
        return -1;
    }

    /// <summary>
    /// Moves every occupied slot forward into the earliest empty one while keeping their order. For
    /// example, [A, empty, B, empty, C] becomes [A, B, C, empty, empty].
    /// </summary>
    public void OrderItems()
    {
        int nextIndex = -1;
        for (int a = 0; a < inventoryClothItemArr.Length; a++)
        {
            if (inventoryClothItemArr[a].clothCode == -1)
            {
                nextIndex = NextIndex(a);
                if(nextIndex != -1)
                {
                    inventoryClothItemArr[a].clothCode = inventoryClothItemArr[nextIndex].clothCode;
                    inventoryClothItemArr[a].clothCount = inventoryClothItemArr[nextIndex].clothCount;
                    inventoryClothItemArr[a].effectValue = inventoryClothItemArr[nextIndex].effectValue;
                    inventoryClothItemArr[a].expEffectValue = inventoryClothItemArr[nextIndex].expEffectValue;
                    inventoryClothItemArr[a].characterCode = inventoryClothItemArr[nextIndex].characterCode;
                    inventoryClothItemArr[a].stateNum = inventoryClothItemArr[nextIndex].stateNum;

                    // The source slot is reset to the empty values that TheEmptyIndex and
                    // LoadData's defaults use.
                    inventoryClothItemArr[nextIndex].clothCode = -1;
                    inventoryClothItemArr[nextIndex].clothCount = 0;
                    inventoryClothItemArr[nextIndex].effectValue = 0;
                    inventoryClothItemArr[nextIndex].expEffectValue = 0;
                    inventoryClothItemArr[nextIndex].characterCode = -1;
                    inventoryClothItemArr[nextIndex].stateNum = -1;
                    for (int b = 0; b < salesClothQueue.Length; b++)
                    {
                        // A queued cloth moves with its slot.
                        if (salesClothQueue[b].inventoryIndex == nextIndex)
                        {
                            salesClothQueue[b].inventoryIndex = a;
                        }
                    }

                    // Both slots are saved because both changed.
                    SetCloth(nextIndex);
                    SetCloth(a);

                    inventoryClothItemArr[nextIndex].Display();
                    inventoryClothItemArr[a].Display();
                }                
            }
            // Runs for every index, moved or not, so the whole wearing inventory is refreshed.
            wearingManager.AddWearingClothInventory(a);
        }
    }

    /// <summary>
    /// Adds the item to the first free queue entry if any, then always tries to place the front
    /// entry on a display.
    /// </summary>
    public void AddSalesClothQueue(int inventoryNum)
    {
        int index = EmptySalesClothQueueIndex();
        if (index != -1)
        {
            // State 1 marks the item as queued in both inventory views, which keeps it from being
            // selected for selling again.
            inventoryClothItemArr[inventoryNum].stateNum = 1;
            inventoryClothItemArr[inventoryNum].Display();

            wearingManager.wearingClothInventoryArr[inventoryNum].stateNum = 1;
            wearingManager.wearingClothInventoryArr[inventoryNum].Display();

            // The entry records the stack's count at this moment; PopSalesClothQueue then lowers
            // both this count and the inventory count together.
            salesClothQueue[index].clothCode = inventoryClothItemArr[inventoryNum].clothCode;
            salesClothQueue[index].clothCount = inventoryClothItemArr[inventoryNum].clothCount;
            salesClothQueue[index].inventoryIndex = inventoryNum;

            salesClothQueue[index].Display();
        }
        PopSalesClothQueue();
    }

    int EmptySalesClothQueueIndex()
    {
        for (int a = 0; a < salesClothQueue.Length; a++)
        {
            if (salesClothQueue[a].clothCode == -1)
            {
                return a;
            }
        }
        return -1;
    }

    /// <summary>
    /// Removes queue entry num and shifts the later entries forward.
    /// </summary>
    public void DeleteSalesClothQueue(int num)
    {
        // A slot whose count has reached zero is cleared and saved, and the inventory is compacted
        // again afterwards; a slot with units left is freed.
        if (inventoryClothItemArr[salesClothQueue[num].inventoryIndex].clothCount == 0)
        {
            inventoryClothItemArr[salesClothQueue[num].inventoryIndex].isWearableSp.gameObject.SetActive(false);
            inventoryClothItemArr[salesClothQueue[num].inventoryIndex].stateNum = -1;
            inventoryClothItemArr[salesClothQueue[num].inventoryIndex].clothCode = -1;
            inventoryClothItemArr[salesClothQueue[num].inventoryIndex].effectValue = 0;
            inventoryClothItemArr[salesClothQueue[num].inventoryIndex].expEffectValue = 0;
            inventoryClothItemArr[salesClothQueue[num].inventoryIndex].Display();

            inventoryClothItemArr[salesClothQueue[num].inventoryIndex].isWearableSp.gameObject.SetActive(false);

            // The cleared slot is saved before OrderItems moves later slots into it.
            SetCloth(salesClothQueue[num].inventoryIndex);
            wearingManager.wearingClothInventoryArr[salesClothQueue[num].inventoryIndex].clothCode = -1;
            wearingManager.wearingClothInventoryArr[salesClothQueue[num].inventoryIndex].stateNum = -1;
            wearingManager.wearingClothInventoryArr[salesClothQueue[num].inventoryIndex].Display();
            OrderItems();
        }
        else
        {
            // Units the stack gained after it was queued can be put on sale again.
            inventoryClothItemArr[salesClothQueue[num].inventoryIndex].stateNum = -1;
        }
        inventoryClothItemArr[salesClothQueue[num].inventoryIndex].Display();
        salesClothQueue[num].clothCode = -1;
        salesClothQueue[num].clothCount = 0;
        salesClothQueue[num].inventoryIndex = 0;
        salesClothQueue[num].Display();
        // Packs the remaining entries forward so the next one becomes entry 0.
        ArrangeSalesClothQueue();
    }

    /// <summary>
    /// First used queue entry at or after ind, or -1.
    /// </summary>
    int NextSalesClothQueueIndex(int ind)
    {
        for (int a = ind; a < salesClothQueue.Length; a++)
        {
            if (salesClothQueue[a].clothCode != -1)
            {
                return a;
            }
        }
        return -1;
    }

    /// <summary>
    /// Same compaction as OrderItems, applied to the queue; each entry's inventory link moves with
    /// it, and the moved-from entry is reset.
    /// </summary>
    void ArrangeSalesClothQueue()
    {
        int nextIndex = -1;
        for (int a = 0; a < salesClothQueue.Length; a++)
        {
            if (salesClothQueue[a].clothCode == -1)
            {
                nextIndex = NextSalesClothQueueIndex(a);
                if (nextIndex != -1)
                {
                    salesClothQueue[a].clothCode = salesClothQueue[nextIndex].clothCode;
                    salesClothQueue[a].clothCount = salesClothQueue[nextIndex].clothCount;
                    salesClothQueue[a].inventoryIndex = salesClothQueue[nextIndex].inventoryIndex;

                    salesClothQueue[nextIndex].clothCode = -1;
                    salesClothQueue[nextIndex].clothCount = 0;
                    salesClothQueue[nextIndex].inventoryIndex = -1;

                    salesClothQueue[nextIndex].Display();
                    salesClothQueue[a].Display();
                }
            }
        }
    }

    /// <summary>
    /// Places one unit from the front of the queue on the first display that is empty and has a
    /// level above 0.
    /// </summary>
    public void PopSalesClothQueue()
    {
        int emptyIndex = -1;
        // Only interior objects 2 through 5 are checked here.
        for (int a = 2; a < 6; a++)
        {
            // The emptyIndex == -1 test keeps the first match; if displays 2 and 4 are both free,
            // 2 is used.
            if (salesManager.interiorObj[a].clothCode == -1 && salesManager.interiorObj[a].lv > 0 && emptyIndex == -1)
            {
                emptyIndex = a;
            }
        }

        // Nothing moves unless a display is free and entry 0 holds a cloth with a count above 0.
        if (emptyIndex > -1 && salesClothQueue[0].clothCode > -1 && salesClothQueue[0].clothCount > 0)
        {
            salesManager.interiorObj[emptyIndex].clothCode = salesClothQueue[0].clothCode;
            salesManager.SetInteriorClothCode(emptyIndex, salesManager.interiorObj[emptyIndex].clothCode);
            salesManager.interiorObj[emptyIndex].Display();

            salesClothQueue[0].clothCount -= 1;
            // The inventory loses the same unit, and the slot is saved and mirrored at once.
            inventoryClothItemArr[salesClothQueue[0].inventoryIndex].clothCount -= 1;
            SetCloth(salesClothQueue[0].inventoryIndex);
            wearingManager.AddWearingClothInventory(salesClothQueue[0].inventoryIndex);
            inventoryClothItemArr[salesClothQueue[0].inventoryIndex].Display();
            salesClothQueue[0].Display();
            

            // A used-up front entry is deleted, which shifts the next entry forward; that entry is
            // not placed until the next call.
            if (salesClothQueue[0].clothCount <= 0)
            {
                DeleteSalesClothQueue(0);
            }
        }

    }
    #endregion

    #region DataSetting
    /// <summary>
    /// Reads everything under the same keys the setters write. Missing keys fall back to an empty
    /// slot (code -1, count 0), unowned designs (level 0), no remaining time and no made-before
    /// flag.
    /// </summary>
    public void LoadData()
    {
        for (int a = 0; a < inventoryClothItemArr.Length; a++)
        {
            inventoryClothItemArr[a].clothCode = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("inventoryClothItemCode" + a, -1);
            inventoryClothItemArr[a].clothCount = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("inventoryClothItemCount" + a, 0);
            inventoryClothItemArr[a].effectValue = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetFloat("inventoryClothEffect" + a, 0);
            inventoryClothItemArr[a].expEffectValue = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetFloat("inventoryClothExpEffect" + a, 0);
            inventoryClothItemArr[a].characterCode = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("inventoryClothItemCharacterCode" + a, -1);
        }

        for (int a = 0; a < 75; a++)
        {
            clothItemInfo[a].lv = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("clothDesignLv" + a, 0);
            
        }

        for (int a = 0; a < makingClothRemainTimeArr.Length; a++)
        {
            makingClothRemainTimeArr[a] = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetFloat("makingClothRemainTime" + a, 0);
        }

        for (int a = 0; a < clothItemInfo.Length; a++)
        {
            if (clothItemInfo[a] != null)
            {
                clothItemInfo[a].wasMaking = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("wasMakingCloth" + a, 0);
            }
        }
    }

    /// <summary>
    /// Marks the design as made at least once, both in memory and in saved data.
    /// </summary>
    public void SetWasMaking(int clothCode)
    {
        clothItemInfo[clothCode].wasMaking = 1;
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("wasMakingCloth" + clothCode, 1);
    }

    /// <summary>
    /// Saves all five stored fields of a slot; the keys must match those read in LoadData. stateNum
    /// is not among them.
    /// </summary>
    public void SetCloth(int ind)
    {
        int clothCode = inventoryClothItemArr[ind].clothCode;
        int clothCount = inventoryClothItemArr[ind].clothCount;
        float effectValue = inventoryClothItemArr[ind].effectValue;
        float expEffectValue = inventoryClothItemArr[ind].expEffectValue;
        int characterCode = inventoryClothItemArr[ind].characterCode;

        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("inventoryClothItemCode" + ind, clothCode);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("inventoryClothItemCount" + ind, clothCount);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat("inventoryClothEffect" + ind, effectValue);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat("inventoryClothExpEffect" + ind, expEffectValue);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("inventoryClothItemCharacterCode" + ind, characterCode);
    }

    /// <summary>
    /// Saves only; the in-memory clothItemInfo level is not changed here.
    /// </summary>
    public void SetClothDesignLv(int code, int lv)
    {
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("clothDesignLv" + code, lv);
    }

    /// <summary>
    /// Ties a slot to a character or frees it (-1), keeps stateNum 0 or -1 in step in both
    /// inventory views, and saves the code.
    /// </summary>
    public void SetClothInventoryCharacterCode(int index, int characterCode)
    {
        if(characterCode > -1)
        {
            inventoryClothItemArr[index].stateNum = 0;
            wearingManager.wearingClothInventoryArr[index].stateNum = 0;
        }
        else
        {
            inventoryClothItemArr[index].stateNum = -1;
            wearingManager.wearingClothInventoryArr[index].stateNum = -1;
        }
        inventoryClothItemArr[index].characterCode = characterCode;
        inventoryClothItemArr[index].Display();
        wearingManager.wearingClothInventoryArr[index].Display();
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("inventoryClothItemCharacterCode" + index, characterCode);
    }

    /// <summary>
    /// Saves a slot's remaining making time under the key LoadData reads back.
    /// </summary>
    public void SetMakingClothRemainTime(int num, float time)
    {
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat("makingClothRemainTime" + num, time);
    }
    /// <summary>
    /// Stores the code plus one, so passing -1 stores 0 and code 0 stores 1. The same shift applies
    /// to pants and shoes below.
    /// </summary>
    public void SetCharacterTopCode(int characterCode, int topCode)
    {
        characterManager.characterInfo[characterCode].topCode = topCode + 1;
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("characterTopCode" + characterCode, topCode + 1);
    }
    public void SetCharacterPantsCode(int characterCode, int pantsCode)
    {
        characterManager.characterInfo[characterCode].pantsCode = pantsCode + 1;
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("characterPantsCode" + characterCode, pantsCode + 1);
    }
    public void SetCharacterShoesCode(int characterCode, int shoesCode)
    {
        characterManager.characterInfo[characterCode].shoesCode = shoesCode + 1;
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("characterShoesCode" + characterCode, shoesCode + 1);
    }

    /// <summary>
    /// Saves a cloth code for queue position num under its own key.
    /// </summary>
    public void SetSalesClothQueue(int num, int clothCode)
    {
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("salesClothQueue" + num, clothCode);
    }
    #endregion

    #region ExternalData
    /// <summary>
    /// Maps 0 to 4 onto the effect members after none, so 2 gives increaseSalesPro; any other
    /// number gives none.
    /// </summary>
    ClothEffectCodes SetClothEffectType(int code)
    {
        ClothEffectCodes type = ClothEffectCodes.none;
        switch (code)
        {
            case 0:
                type = ClothEffectCodes.decreaseMaterialTime;
                break;
            case 1:
                type = ClothEffectCodes.decreaseClothTime;
                break;
            case 2:
                type = ClothEffectCodes.increaseSalesPro;
                break;
            case 3:
                type = ClothEffectCodes.moreGetMoney;
                break;
            case 4:
                type = ClothEffectCodes.increaseExp;
                break;
            default:
                type = ClothEffectCodes.none;
                break;
        }
        return type;
    }
    #endregion

    /// <summary>
    /// Nested enum whose three members match the three cloth type toggles.
    /// </summary>
    public class clothTypeClass
    {
        public enum clothType { Top, Pants, Shoes }
    }

    public class clothUseClass
    {
        // 착용중 = stateNum 0
        public enum clothUse { Wearing }
    }

    #region Cloth Image
    /// <summary>
    /// Returns background sprite 0 for an empty slot (-1), 1 for clothes that cannot be worn, 3 for
    /// unique wearable ones and 2 for other wearable ones.
    /// </summary>
    public Sprite ClothImgBgSprite(int clothCode)
    {
        int index = 0;
        if(clothCode > -1)
        {
            if (!clothItemInfo[clothCode].isWearable)
            {
                index = 1;
            }
            else
            {
                if (clothItemInfo[clothCode].isUnique)
                {
                    index = 3;
                }
                else
                {
                    index = 2;
                }
            }
        }
        return clothTypeSp[index];
    }
    #endregion

}

/// <summary>
/// none is the first member, so it is also the default value of this enum.
/// </summary>
public enum ClothEffectCodes
{
    none, decreaseMaterialTime, decreaseClothTime, increaseSalesPro, moreGetMoney, increaseExp
}
