/*
 * Drives one entry in the cloth design shop, reading its data from the ClothItemInfo at the same
 * index in ClothManager. Display fills the row. While lv is 0 it shows the buy button with the
 * cost and any level lock; once the design is bought it shows the after-buy button. BuyClothDesign
 * checks the player's level and gold, spends the cost, marks the design as level 1 in this menu
 * and in the shared info, saves it, grants designExp and then redraws.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClothDesignMenu : MonoBehaviour
{
    public int index;
    [Header("Scripts")]
    public ClothManager clothManager;
    [Header("MenuInfo")]
    public string clothName;
    public Sprite clothSp;
    public int lv;
    public double clothDesignCost;
    public int clothType;
    public int limitLv;

    [Header("MenuInfoobj")]
    public Image clothIconBgImg;
    public Image clothIconImg;
    public Text clothNameTx;
    public Text explainTx;
    public Button buyClothDesignBt;
    public Text clothDesignCostTx;
    public Button afterBuyBt;

    public Image limitImg;
    public Text limitTx;
    public void Display()
    {
        clothNameTx.text = clothName;
        clothIconImg.sprite = clothSp;
        clothIconImg.SetNativeSize();

        clothIconBgImg.sprite = clothManager.ClothImgBgSprite(index);
        // lv 0 means the design is not yet bought; any other value shows it as owned.
        if (lv==0)
        {
            clothDesignCostTx.text = clothManager.saveLoad.calculator.ChangeNumber(clothDesignCost);
            buyClothDesignBt.gameObject.SetActive(true);
            afterBuyBt.gameObject.SetActive(false);

            if (clothManager.saveLoad.main.UserLv>=limitLv)
            {
                limitImg.gameObject.SetActive(false);
            }
            else
            {
                limitTx.text = "Lv."+limitLv + "이상 구입 가능합니다.";
                limitImg.gameObject.SetActive(true);
            }
        }
        else
        {
            buyClothDesignBt.gameObject.SetActive(false);
            afterBuyBt.gameObject.SetActive(true);

            limitImg.gameObject.SetActive(false);
        }

        // "F0" rounds to whole numbers, so a making time of 12.6 shows as 13.
        explainTx.text = clothManager.ClothItemInfoString(index) +
        "제작 소요 시간 " + clothManager.clothItemInfo[index].makingTime.ToString("F0") + "초" + ", 경험치 +" + clothManager.clothItemInfo[index].characterMakingExp.ToString("F0");
    }

    public void ClickMenu()
    {
        clothManager.ClickMenu(index);
    }

    public void BuyClothDesign()
    {
        Debug.Log("도안 구매");
        if (clothManager.saveLoad.main.UserLv >= limitLv && GameManager.gameManager.CheckGold(clothDesignCost))
        {
            GameManager.gameManager.SpendGold(clothDesignCost);
            // lv is set before Display so that the redraw swaps to the after-buy button.
            lv = 1;
            clothManager.clothItemInfo[index].lv = 1;
            clothManager.SetClothDesignLv(index, lv);

            clothManager.saveLoad.main.GetUserExp(clothManager.clothItemInfo[index].designExp);

            Display();
            clothManager.BuyClothDesignBt_Interactables();
            clothManager.MakingClothBt_Interactable();
        }
    }
}
