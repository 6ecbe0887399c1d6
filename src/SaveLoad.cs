/*
 * Sets up the game's managers and switches the shared UI between them. On Start it shows the
 * in-game view, then Load fills the cloth tables and runs each manager's Ini, LoadData and Setting
 * phase in that order. After that it shows the nickname popup while the saved firstGame flag is
 * still 0. SetUserName validates the typed nickname before SubmitUserName stores it and connects
 * chat. CloseAllPopup is the common reset other menus call before opening their own popup, and it
 * also rebuilds the main screen for either the sales view or the material view.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using System.Xml.Schema;

public class SaveLoad : MonoBehaviour
{
    [Header("scripts")]
    public InputClothData inputClothData;           //옷 정보 입력 스크립트
    public Main main;                               //메인 실행 스크립트
    public ClothManager clothManager;               //옷 관리 스크립트
    public WearingManager wearingManager;           //옷 착용 관리 스크립트
    public MaterialManager materialManager;         //재료 관리 스크립트
    public SalesManager salesManager;               //판매 관리 스크립트
    public CharacterManager characterManager;       //캐릭터 관리 스크립트
    public ShopManager shopManager;                 //상점 관리 스크립트
    public Achievement achievement;                 //업적 관리 스크립트
    public ChatManager chatManager;                 //서버 통신 관리(채팅) 스크립트
    public AnimationManager animationManager;       //애니메이션 뷰 관리 스크립트
    public Ads ads;                                 //광고 관리 스크립트
    public Calculator calculator;
    [Header("SetUserNamePopup")]                    //유저 닉네임 설정 팝업
    public int firstGame;                           //첫 게임 유무 확인
    public InputField inputUserName;                //인풋에서 입력한 유저 명
    public GameObject noticeErrorPopup;             //에러 팝업 화면
    public Text errorText;                          //에러 내용 텍스트
    public GameObject setUserNamePopup;             //User 닉네임 설정 팝업
    [Header("UpgradePopup")]                        //업그레이드 팝업
    public Toggle upgradeToggle;
    public GameObject UpgradePopupObj;             //업그레이드 팝업 화면
    public Toggle[] upgradeMenuToggles = new Toggle[3];
    public GameObject[] upgradeMenuList = new GameObject[3];        //업그레이드에 있는 하위 메뉴들(캐릭터, 기계, 가게)
    public GameObject characterRankToggleParentsObj;                //캐릭터 강화-토글 배열
    public UnityEngine.UI.GridLayoutGroup characterRankGrid;
    public Toggle[] characterRankToggle = new Toggle[4];
    /// <summary>
    /// Entries are grouped by index in CharacterRankToggle: 0–5, 6–9, and 10 onward.
    /// </summary>
    public GameObject[] characterMenuObjs = new GameObject[14];     //캐릭터 강화에 나타나는 캐릭터 리스트
    [Header("ChangeInOutCamera")]                   //인게임에 관련된 오브젝트를 모음.
    public GameObject belongToGameObjs;    //인게임에 있는 오브젝트 배열
    public GameObject belongToAniObjs;     //아웃게임에 있는 오브젝트 배열
    public GameObject belongToMainObjs_Canvas;  //인게임에 있는 오브젝트 배열
    public GameObject belongToAniObjs_Canvas;   //아웃게임에 있는 오브젝트 배열
    [Header("background")]                          //배경
    public SpriteRenderer background;
    /// <summary>
    /// Index 0 is the background for the non-sales view and index 1 for the sales view, as chosen
    /// in CloseAllPopup.
    /// </summary>
    public Sprite[] backgroundSp = new Sprite[2];

    private void Awake()
    {
        // Requests a 720x1280 fullscreen resolution before any Start runs, which matches the
        // portrait orientation set by ChangeToInGame.
        Screen.SetResolution(720, 1280, true);
    }

    private void Start()
    {
        // The in-game layout and banner are set before Load runs.
        ChangeToInGame();
        Load();

            // A missing key reads as 0, so a fresh install shows the nickname popup until
            // SubmitUserName stores 1.
            if (ObscuredPrefs.GetInt("firstGame", 0) == 0)
            {
                setUserNamePopup.SetActive(true);
            }
            else
            {
                setUserNamePopup.SetActive(false);
            }
 
    }
    
    public void ChangeToInGame()
    {
        // Views are swapped by moving their roots off-screen (world x -100, canvas local x -1000)
        // rather than deactivating them, so the hidden view's objects stay active.
        belongToGameObjs.transform.position = new Vector2(0, 0);
        belongToAniObjs.transform.position = new Vector2(-100, 0);
        belongToMainObjs_Canvas.transform.localPosition = new Vector2(0, 0);
        belongToAniObjs_Canvas.transform.localPosition = new Vector2(-1000, 0);
        // The in-game view is portrait with the banner shown; ChangeToOutGame switches to
        // landscape and hides the banner.
        Screen.orientation = ScreenOrientation.Portrait;
        ads.BannerShow();
    }
    public void ChangeToOutGame()
    {
        // Before the animation view is shown, each cloth entry's wasMade flag is refreshed from
        // that cloth's wasMaking value: 0 gives false, any other value gives true. The entry then
        // redraws.
        int tmpClothCode = 0;
        for (int i = 0; i < animationManager.clothMenuList.Count; ++i)
        {
            tmpClothCode = animationManager.clothMenuList[i].clothCode;

            if (clothManager.clothItemInfo[tmpClothCode].wasMaking == 0)
                animationManager.clothMenuList[i].wasMade = false;
            else {
                animationManager.clothMenuList[i].wasMade = true;
            }
            animationManager.clothMenuList[i].Display();
        }

        belongToGameObjs.transform.position = new Vector2(-100, 0);
        belongToAniObjs.transform.position = new Vector2(0, 0);
        belongToMainObjs_Canvas.transform.localPosition = new Vector2(-1000, 0);
        belongToAniObjs_Canvas.transform.localPosition = new Vector2(0, 0);
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        ads.BannerHide();
    }

    public void SetUserName()
    {
        // The name is written to main.userName before validation, so a rejected name still stays
        // there until the next attempt; only SubmitUserName persists it.
        main.userName = inputUserName.text;
        // The checks run in this order: length, swear filter, special characters, reserved names.
        // The first failure opens the error popup and leaves the name popup open. Length counts
        // UTF-16 chars, so an empty name or a 9-character name is rejected.
        if (0 < main.userName.Length && main.userName.Length <= 8)
        {
            if (!chatManager.filterWords.CheckSwearing(main.userName))
            {
                if (!chatManager.CheckingSpecialText(main.userName))
                {
                    // Four reserved names are refused even when they pass every other check.
                    if (main.userName == "루리" || main.userName == "곰이" || main.userName == "팡이" || main.userName == "곰이팡이")
                    {
                        OpenErrorPopup("다른 닉네임을 선택해주세요.");
                    }
                    else
                    {
                        SubmitUserName();
                    }
                }
                else
                {
                    OpenErrorPopup("이름에 특수문자가 포함되어있습니다.");
                }
            }
            else
            {
                OpenErrorPopup("이름에 비속어가 포함되어있습니다.");
            }
        }
        else
        {
            OpenErrorPopup("8글자 이하로 정해주세요.");
        }
    }
    private void SubmitUserName()
    {
        // Storing firstGame as 1 is what stops Start from showing the name popup on later
        // launches.
        ObscuredPrefs.SetString("userName", main.userName);
        ObscuredPrefs.SetInt("firstGame", 1);
        main.UserInfoText();
        chatManager.Connect();
        setUserNamePopup.SetActive(false);
    }
   

    public void UpgradeToggle()
    {
        // This only reacts when the toggle turns on; turning it off does nothing here. The popup
        // is closed through CloseUpgradePopupObj or CloseAllPopup.
        if (upgradeToggle.isOn)
        {
            // Other popups are closed first, and the three upgrade buttons' interactable states
            // are refreshed before sub-menu 0 opens.
            CloseAllPopup();
            characterManager.ExpendCharacterLvBt_Interactable();
            materialManager.BuyMachineBt_Interactable();
            salesManager.InteriorBt_Interactable();
            UpgradeMenuToggle(0);
            UpgradePopupObj.SetActive(true);
        }
    }
    public void CloseUpgradePopupObj()
    {
        UpgradePopupObj.SetActive(false);
    }
    public void CloseAllPopup()
    {
        materialManager.CloseInventoryPopup();
        characterManager.CloseCharacterManagerPopup();
        wearingManager.CloseWearingPopupObj();
        CloseUpgradePopupObj();
        shopManager.CloseShopPopupObj();
        clothManager.CloseMakingPopup();
        // Besides closing popups, this rebuilds the main screen. With the sales toggle on, it
        // shows the sales layout on background 1. Otherwise it shows the material layout on
        // background 0 and hides every machine's exp text and material image.
        if (salesManager.saleMenuToggle.isOn)
        {
            salesManager.DisplayTutorialArrow_Sales(true);
            salesManager.DisplayTutorialArrow_Closet();
            salesManager.DisplayTutorialArrow_Calculation();
            this.background.sprite = this.backgroundSp[1];
            for (int i = 0; i < salesManager.salesExpTx.Length; ++i)
                salesManager.salesExpTx[i].gameObject.SetActive(false);
            characterManager.characterBt.gameObject.SetActive(false);
            materialManager.inventoryMenuToggle.gameObject.SetActive(false);
            clothManager.inventoryClothMenuBt.gameObject.SetActive(true);
            salesManager.interiorButtonsObj.SetActive(true);
            salesManager.DisplayInteriorObjs();
            materialManager.CloseMaterialManagerObj();
        }
        else
        {
            for (int i = 0; i < salesManager.tutorialArrow.Length; ++i)
                salesManager.tutorialArrow[i].gameObject.SetActive(false);
            this.background.sprite = this.backgroundSp[0];
            for (int i = 0; i < materialManager.materialMachine.Length; ++i)
            {
                materialManager.materialMachine[i].expTx.gameObject.SetActive(false);
                materialManager.materialMachine[i].materialImg.gameObject.SetActive(false);
            }
            characterManager.characterBt.gameObject.SetActive(true);
            materialManager.inventoryMenuToggle.gameObject.SetActive(true);
            clothManager.inventoryClothMenuBt.gameObject.SetActive(false);
            salesManager.interiorButtonsObj.SetActive(false);
            salesManager.CloseSaleManagerPopup();
            materialManager.DisplayMachineParentsObjs();
        }
        // When the material toggle is on, the sales popup is closed again, whichever branch ran
        // above.
        if (materialManager.materialMenuToggle.isOn)
        {
            salesManager.CloseSaleManagerPopup();
        }
    }

    public void UpgradeMenuToggle(int num)
    {
        // Sub-menu 0 also owns the rank toggle bar, so the bar is shown and hidden together with
        // that list.
        if (upgradeMenuToggles[num].isOn)
        {
            if (num == 0)
            {
                characterRankToggleParentsObj.SetActive(true);
            }
            upgradeMenuList[num].SetActive(true);
        }
        else
        {
            if (num == 0)
            {
                characterRankToggleParentsObj.SetActive(false);
            }
            upgradeMenuList[num].SetActive(false);
        }
    }

    //캐릭터 강화 메뉴의 케릭터 구성을 잡아줌
    public void CharacterRankToggle(int num)
    {
        // num selects a rank group by index: 0 shows every entry, 1 shows 0–5, 2 shows 6–9, and
        // any other value shows 10 and above. For example, num 2 with 14 entries shows indices 6,
        // 7, 8 and 9.
        if (num == 0)
        {
            for (int i = 0; i < characterMenuObjs.Length; ++i)
            {
                characterMenuObjs[i].SetActive(true);
            }
        }
        else if (num == 1)
        {
            for (int i = 0; i < characterMenuObjs.Length; ++i)
            {
                if (i < 6)
                {
                    characterMenuObjs[i].SetActive(true);
                }
                else
                {
                    characterMenuObjs[i].SetActive(false);
                }
            }
        }
        else if (num == 2)
        {
            for (int i = 0; i < characterMenuObjs.Length; ++i)
            {
                if (i < 6)
                {
                    characterMenuObjs[i].SetActive(false);
                }
                else if (6 <= i && i < 10)
                {
                    characterMenuObjs[i].SetActive(true);
                }
                else
                {
                    characterMenuObjs[i].SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < characterMenuObjs.Length; ++i)
            {
                if (i < 10)
                {
                    characterMenuObjs[i].SetActive(false);
                }
                else
                {
                    characterMenuObjs[i].SetActive(true);
                }
            }
        }
        // Moves the grid back to its start position after the set of visible entries changes.
        this.characterRankGrid.transform.localPosition = new Vector2(0, -720);
    }

    private void Load()
    {
        // The cloth tables are filled first. Then each phase (Ini, LoadData, Setting) runs across
        // all managers before the next phase begins, so every manager's LoadData has run before
        // any Setting step.
        inputClothData.Input_ClothMaterialData();
        inputClothData.Input_ClothData();
        LoadIni();
        LoadData();
        LoadSettting();
        achievement.Load();
        chatManager.Load();
    }
    
    private void LoadIni()
    {
        main.Ini();
        clothManager.Ini();
        characterManager.Ini();
        wearingManager.Ini();
        materialManager.Ini();
        salesManager.Ini();
    }
    private void LoadData()
    {
        // GameManager loads before the individual managers.
        GameManager.gameManager.Load();
        main.LoadData();
        clothManager.LoadData();
        characterManager.LoadData();
        materialManager.LoadData();
        salesManager.LoadData();
    }
    private void LoadSettting()
    {
        main.Setting();
        clothManager.Setting();
        characterManager.Setting();
        materialManager.Setting();
        salesManager.Setting();
        wearingManager.Setting();
    }
    public void Save()
    {
        SaveData();
    }
    private void SaveData()
    {
    }

    public void OpenErrorPopup(string errorString)
    {
        // Other scripts also use this popup for notices that are not errors, such as the purchase
        // message in ShopManager.
        errorText.text = errorString;
        noticeErrorPopup.SetActive(true);
    }
}
