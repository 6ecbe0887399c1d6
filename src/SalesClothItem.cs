/*
 * Shows one slot of the sales list. A filled slot, with clothCode above -1, gets the cloth sprite
 * at native size, its count, a background from clothManager and a cancel button; an empty slot
 * keeps only the background.
 */
using UnityEngine;
using UnityEngine.UI;

public class SalesClothItem : MonoBehaviour
{
    public ClothManager clothManager;
    public int clothCode;
    public int clothCount;
	public int inventoryIndex;
    public Text clothCountTx;
    public Image clothImgBg;
    public Image clothImg;
    public Button cancelClothBt;
    public void Display()
    {
        if (clothCode > -1)
        {
            clothImg.sprite = clothManager.clothItemInfo[clothCode].clothSp;
            clothImg.SetNativeSize();
            clothCountTx.text = clothCount.ToString();
            clothImgBg.sprite = clothManager.ClothImgBgSprite(clothCode);
            clothImg.gameObject.SetActive(true);
            cancelClothBt.gameObject.SetActive(true);
        }
        else
        {
            // The -1 code is passed on unchanged, so ClothImgBgSprite picks the empty background.
            clothImgBg.sprite = clothManager.ClothImgBgSprite(clothCode);
            clothImg.gameObject.SetActive(false);
            cancelClothBt.gameObject.SetActive(false);
        }
    }

    public void ClickCancelBt()
    {
        Debug.Log("clickCancelBt");
    }

}
