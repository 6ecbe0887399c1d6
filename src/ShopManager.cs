/*
 * Runs the shop popup with three tabs (characters, cloth, dia) and the in-app purchase flow for
 * dia packs. Start registers four consumable products with Unity IAP and builds eight cloth
 * entries. The store callback then fills the controller fields, and purchase only proceeds once
 * both are set. A completed purchase on Android or iPhone grants the pack's dia and shows a notice
 * through SaveLoad's popup. The character tab filters the entry list by rank group and hides
 * characters already owned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ShopManager : MonoBehaviour, IStoreListener
{
    [Header("Scripts")]
    public SaveLoad saveLoad;
    public CharacterManager characterManager;

    //#######DIAIN#####//
    private IStoreController m_StoreController;
    /// <summary>
    /// Both controller fields are set only in OnInitialized; while either is null, purchase
    /// silently does nothing.
    /// </summary>
    private IExtensionProvider m_StoreExtensionProvider;

    [Header("ShopPopup")]
    public Toggle shopToggle;
    public GameObject ShopPopupObj;
    /// <summary>
    /// Tabs by index: 0 characters, 1 cloth, 2 dia.
    /// </summary>
    public Toggle[] shopMenuToggles = new Toggle[4];
    //----------------------------
    [Header("characterMenu")]
    public GameObject characterList;                    //캐릭터 리스트
    public GameObject buyCharacterToggleObj;            //Toggle 구매버튼 오브젝트
    public GridLayoutGroup buyCharacterGrid;
    public Toggle[] characterRankToggles = new Toggle[4];               //Toggle 배열
    public GameObject[] characterMenuObjs = new GameObject[14];  //인게임 캐릭터 리스트
    //----------------------------
    [Header("buyDiaMenu")]
    public GameObject buyDiaListObj;
    //----------------------------
    [Header("clothMenu")]
    public GameObject clothListObj;
    public GridLayoutGroup clothMenuGrid;
    public GameObject clothMenuPrefab;
    /// <summary>
    /// Filled once in CreateClothMenu; an item's position in this list equals its index field.
    /// </summary>
    public List<ShopClothMenuItem> clothMenuList = new List<ShopClothMenuItem>();
    //----------------------------
    [Header("noticeBuyClothPopup")]
    public GameObject noticeBuyClothPopup;
    public Text noticeBuyClothTx;
    public Image noticeBuyClothImg;

    [Header("inApp")]
    [Header("baseInAppInfo")]
    private string[] baseDiaAppId = { "com.minono.sweetgirl.sanqian", "com.minono.sweetgirl.yiwan", "com.minono.sweetgirl.sanwan", "com.minono.sweetgirl.shiwan" };
    /// <summary>
    /// Dia granted per pack, matched by position to the product ids above and to the id checks in
    /// ProcessPurchase.
    /// </summary>
    private int[] dia = { 300, 1100, 3600, 13000 };
    //----------------------
  

    private void Start()
    {
        //-----DIAIN------//
        var module = StandardPurchasingModule.Instance();

        var builder = ConfigurationBuilder.Instance(module);

        //구매 상품 리스트 초기화
        //상품 id, 상품 타입(IAP 타입 설정)
        //IAP Type에는 일회성 구매인 Consumable
        //1회 비용을 재차 구매하는 Non-Consumable, 추가 과금 Subscription 설정
        //인앱 결제 상품을 여러 개 추가하는게 가능하다고 함.
        for (int i = 0; i < baseDiaAppId.Length; ++i)
        {
            // Every pack is registered as consumable, so the same pack can be bought again.
            builder.AddProduct(baseDiaAppId[i], ProductType.Consumable);
            Debug.Log("start Id = " + baseDiaAppId[i]);
        }
        // Initialization is asynchronous; the result arrives later in OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
        //------------------
        CreateClothMenu();
    }

    public void ShopToggle()
    {
        if (shopToggle.isOn)
        {
            // Closes every other popup, then opens the shop on the character tab.
            this.saveLoad.CloseAllPopup();
            this.ShopPopupObj.SetActive(true);
            BuyCharacterToggle();
        }
    }
    public void CloseShopPopupObj()
    {
        this.ShopPopupObj.SetActive(false);
    }

    public void BuyCharacterToggle()
    {
        // Acts only when tab 0 is on. It hides all tab contents first, then shows rank group 0,
        // which lists every character not yet owned.
        if (shopMenuToggles[0].isOn)
        {
            ClosePopupObj();
            CharacterRankToggle(0);
            this.buyCharacterToggleObj.SetActive(true);
            this.characterList.SetActive(true);
            characterManager.BuyCharacterBt_Interactable();
        }
    }
    public void CharacterRankToggle(int num)
    {
        // Uses the same rank grouping as the upgrade menu (0 all, 1 indices 0–5, 2 indices 6–9,
        // other values 10 and up), but an owned character (lv above 0) is hidden too. Hidden
        // entries are pushed to the end of the grid and shown ones are put back at sibling index
        // i, so visible entries stay in order at the front. characterInfo needs at least as many
        // entries as characterMenuObjs.
        if (characterRankToggles[num].isOn)
        {
            if (num == 0)
            {
                for (int i = 0; i < characterMenuObjs.Length; ++i)
                {
                    if (this.characterManager.characterInfo[i].lv > 0)
                    {
                        this.characterMenuObjs[i].SetActive(false);
                        this.characterMenuObjs[i].transform.SetAsLastSibling();
                    }
                    else
                    {
                        this.characterMenuObjs[i].SetActive(true);
                        this.characterMenuObjs[i].transform.SetSiblingIndex(i);
                    }
                }
            }
            else if (num == 1)
            {
                for (int i = 0; i < characterMenuObjs.Length; ++i)
                {
                    if (i < 6)
                    {
                        if (characterManager.characterInfo[i].lv > 0)
                        {
                            this.characterMenuObjs[i].SetActive(false);
                            this.characterMenuObjs[i].transform.SetAsLastSibling();
                        }
                        else
                        {
                            this.characterMenuObjs[i].SetActive(true);
                            this.characterMenuObjs[i].transform.SetSiblingIndex(i);
                        }
                    }
                    else
                    {
                        this.characterMenuObjs[i].SetActive(false);
                        this.characterMenuObjs[i].transform.SetAsLastSibling();
                    }
                }
            }
            else if (num == 2)
            {
                for (int i = 0; i < characterMenuObjs.Length; ++i)
                {
                    if (i < 6)
                    {
                        this.characterMenuObjs[i].SetActive(false);
                        this.characterMenuObjs[i].transform.SetAsLastSibling();
                    }
                    else if (6 <= i && i < 10)
                    {
                        if (characterManager.characterInfo[i].lv > 0)
                        {
                            this.characterMenuObjs[i].SetActive(false);
                            this.characterMenuObjs[i].transform.SetAsLastSibling();
                        }
                        else
                        {
                            this.characterMenuObjs[i].SetActive(true);
                            this.characterMenuObjs[i].transform.SetSiblingIndex(i);
                        }
                    }
                    else
                    {
                        this.characterMenuObjs[i].SetActive(false);
                        this.characterMenuObjs[i].transform.SetAsLastSibling();
                    }
                }
            }
            else
            {
                for (int i = 0; i < characterMenuObjs.Length; ++i)
                {
                    if (i < 10)
                    {
                        this.characterMenuObjs[i].SetActive(false);
                        this.characterMenuObjs[i].transform.SetAsLastSibling();
                    }
                    else
                    {
                        if (this.characterManager.characterInfo[i].lv > 0)
                        {
                            this.characterMenuObjs[i].SetActive(false);
                            this.characterMenuObjs[i].transform.SetAsLastSibling();
                        }
                        else
                        {
                            this.characterMenuObjs[i].SetActive(true);
                            this.characterMenuObjs[i].transform.SetSiblingIndex(i);
                        }
                    }
                }
            }
            // Resets the grid position after filtering.
            this.buyCharacterGrid.transform.localPosition = new Vector2(-5, -400);
        }
    }
    //button
    public void BuyDiaToggle()
    {
        if (shopMenuToggles[2].isOn)
        {
            ClosePopupObj();
            this.buyDiaListObj.SetActive(true);
        }
    }
    //button
    public void BuyClothToggle()
    {
        if (shopMenuToggles[1].isOn)
        {
            ClosePopupObj();
            BuyClothBt_Interactable();
            this.clothListObj.SetActive(true);
        }
    }

    /// <summary>
    /// Hides every tab's content; each tab handler calls this before showing its own content.
    /// </summary>
    private void ClosePopupObj()
    {
        this.buyCharacterToggleObj.SetActive(false);
        this.characterList.SetActive(false);
        this.clothListObj.SetActive(false);
        this.buyDiaListObj.SetActive(false);
    }

    //buyDia에서 상품 구매 버튼
    public void BuyDia(int num)
    {
        Debug.Log("다이아 구매버튼");

        // num is the pack index, 0 to 3, into baseDiaAppId.
        purchase(baseDiaAppId[num]);
    }
    
    //-----DIAIN------
    private bool isInitialized()
    {
        return (m_StoreController != null) && (m_StoreExtensionProvider != null);
    }
    public void purchase(string id)
    {
        Debug.Log("id = " + id);
        // No purchase starts and no message is shown when the store is not initialized or the
        // product is missing or not available to purchase.
        if (isInitialized())
        {
            Product product = m_StoreController.products.WithID(id);
            if (product != null && product.availableToPurchase)
            {
                m_StoreController.InitiatePurchase(product);
            }
        }
    }
    /// <summary>
    /// Called by Unity IAP when initialization succeeds; purchase can proceed from here on.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing initialization has failed. Inspect the error for detailed information.
    }
    /// <summary>
    /// Maps the purchased product id to its pack index by exact ordinal comparison. An unknown id,
    /// or any platform other than Android and iPhone, grants nothing. Complete is returned in every
    /// case, so the store treats the transaction as finished either way.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log("구매프로세스");
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (string.Equals(args.purchasedProduct.definition.id, "com.minono.sweetgirl.sanqian", System.StringComparison.Ordinal))
            {
                this.PurchaseProcess_BaseDia(0);
            }
            else if (string.Equals(args.purchasedProduct.definition.id, "com.minono.sweetgirl.yiwan", System.StringComparison.Ordinal))
            {
                this.PurchaseProcess_BaseDia(1);
            }
            else if (string.Equals(args.purchasedProduct.definition.id, "com.minono.sweetgirl.sanwan", System.StringComparison.Ordinal))
            {
                this.PurchaseProcess_BaseDia(2);
            }
            else if (string.Equals(args.purchasedProduct.definition.id, "com.minono.sweetgirl.shiwan", System.StringComparison.Ordinal))
            {
                this.PurchaseProcess_BaseDia(3);
            }
            
        }
        return PurchaseProcessingResult.Complete;
    }
    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Debug.Log("OnPurchasedFailed" + i.definition.id + p.ToString());
    }
    //---------

    //구매성공했을 때
    private void PurchaseProcess_BaseDia(int num)
    {
        // The bonus part of each pack, used to split the message into base plus bonus. For pack 1,
        // 1100 dia are granted and the message reads 1000+100; pack 0 has no bonus and shows just
        // 300.
        int[] baseDia = { 0 ,100, 600, 3000 };

        // The full dia[num] is always added; baseDia only changes the message text.
        GameManager.gameManager.GetDia(dia[num]);

        string noticeString = "다이아"  + (dia[num]-baseDia[num]) +"+"+ baseDia[num] + "개를\n구매하셨습니다.";
        if (num == 0)
        {
            noticeString = "다이아" + (dia[num]) + "개를\n구매하셨습니다.";
        }
        saveLoad.OpenErrorPopup(noticeString);
    }
    //옷 생산 메뉴 아이템 생성
    private void CreateClothMenu()
    {
        GameObject tmpClothMenu;
        
        // Builds eight entries under the grid. Each is given index 0 to 7 and priced from the
        // diaCost of its cloth at index + 77.
        for (int i = 0; i < 8; ++i)
        {
            tmpClothMenu =
                Instantiate(clothMenuPrefab, this.clothMenuGrid.transform) as GameObject;
            clothMenuList.Add(tmpClothMenu.GetComponent<ShopClothMenuItem>());
            // The references are assigned before Display is called because Display reads
            // clothManager.
            clothMenuList[i].clothManager = saveLoad.clothManager;
            clothMenuList[i].shopManager = this;
            clothMenuList[i].index = i;
            //추가 77~84
            clothMenuList[i].cost = saveLoad.clothManager.clothItemInfo[clothMenuList[i].index + 77].diaCost;
            clothMenuList[i].Display();
        }
    }

    public void BuyClothBt_Interactable()
    {
        // When CheckIsFullInventory returns true, each entry enables its button by dia balance.
        // When it returns false, every buy button is disabled regardless of dia.
        if (saveLoad.clothManager.CheckIsFullInventory())
        {
            for (int i = 0; i < clothMenuList.Count; ++i)
            {
                clothMenuList[i].BuyBt_Interactable();
            }
        }
        else
        {
            for (int i = 0; i < clothMenuList.Count; ++i)
            {
                clothMenuList[i].buyBt.interactable = false;
            }
        }
    }

    public void OpenNoticeBuyClothPopup(int index,int invenInd)
    {
        // index is the shop entry index, and invenInd is the inventory slot returned by GetCloth.
        // The text shows that slot's effect values as percentages, so 0.12 appears as 12%.
        noticeBuyClothImg.sprite = clothMenuList[index].clothImg.sprite;
        noticeBuyClothImg.SetNativeSize();

        noticeBuyClothTx.text = clothMenuList[index].clothNameTx.text+"\n구매완료!"+"\n생산속도 +"+(saveLoad.clothManager.inventoryClothItemArr[invenInd].effectValue*100).ToString("F0")+"%"
                                                                                                            +"\n경험치 +"+ (saveLoad.clothManager.inventoryClothItemArr[invenInd].expEffectValue * 100).ToString("F0") + "%";
        

        noticeBuyClothPopup.SetActive(true);
    }
}
