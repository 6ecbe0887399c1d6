/*
 * One shop entry for a cloth bought with dia. Display fills its image, name, effect text and price
 * from the cloth table. BuyCloth spends the dia, adds the cloth, and hands off to ShopManager to
 * refresh the buttons and show the notice popup.
 */
using UnityEngine.UI;
using UnityEngine;

public class ShopClothMenuItem : MonoBehaviour
{
    [Header("Scripts")]
    public ShopManager shopManager;
    public ClothManager clothManager;
    [Header("objs")]
    public Button buyBt;
    public Image clothImg;
    public Text clothNameTx;
    public Text clothEffectTx;
    public Text clothCostTx;
    [Header("var")]
    public int index;
    public int cost;
    

    //Item이 보이기 시작할 때 옷의 정보로 셋팅
    public void Display()
    {
        // The entry's index is offset by 77 into the cloth table, so index 0 shows cloth 77 and
        // index 7 shows cloth 84. Speed and exp ratios are shown as percentages (0.15 becomes 15).
        // The sale price bonus is printed as stored, without scaling.
        this.clothImg.sprite = clothManager.clothItemInfo[index + 77].clothSp;
        this.clothNameTx.text = clothManager.clothItemInfo[index + 77].clothName;
        this.clothEffectTx.text = "생산속도 +"
            + (clothManager.clothItemInfo[index + 77].minEffectValue * 100).ToString("F0") + "% ~ "
            + (clothManager.clothItemInfo[index + 77].maxEffectValue * 100).ToString("F0") + "%, "
            + "경험치 +"
            + (clothManager.clothItemInfo[index + 77].minExpEffectValue * 100).ToString("F0") + "% ~ "
            +(clothManager.clothItemInfo[index + 77].maxExpEffectValue * 100).ToString("F0")+ "%"
            +"\n옷 판매가격 +"+clothManager.clothItemInfo[index + 77].calculationEffectValue.ToString("F0") +"%";

        this.clothCostTx.text = cost.ToString();
    }
    public void BuyBt_Interactable()
    {
        if (GameManager.gameManager.CheckDia(cost))
        {
            this.buyBt.interactable = true;
        }
        else
        {
            this.buyBt.interactable = false;
        }
    }

    public void BuyCloth()
    {
        if (GameManager.gameManager.CheckDia(cost))
        {
            GameManager.gameManager.SpendDia(cost);
            // GetCloth returns the inventory slot of the new cloth, and the notice popup reads the
            // cloth's effect values from that slot.
            int invenInd = clothManager.GetCloth(index + 77);
            clothManager.SetWasMaking(index + 77);
            shopManager.BuyClothBt_Interactable();
            shopManager.OpenNoticeBuyClothPopup(index, invenInd);
        }

    }
}
