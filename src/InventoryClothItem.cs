/*
 * Shows one inventory slot and reports clicks on it to clothManager. Display reads clothCode,
 * clothCount and stateNum, which are set from outside; a value of -1 means an empty slot or no
 * badge. A click on an empty slot without a badge only resets sellItemIndex to 0; any other click
 * selects this slot through clothManager. Every click moves the shared selection frame onto this
 * slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryClothItem : MonoBehaviour
{

    [Header("Scripts")]
    public ClothManager clothManager;

    [Header("objs")]
    public Text countTx;
    public Image itemImg;
    public Image itemBg;
    public Image isWearableSp;

    [Header("Vars")]
    public int index;
    public int clothCode;
    public float effectValue;
    public float expEffectValue;
    public int clothCount;
    public int characterCode = -1;
    public int stateNum = -1;
    public void Display()
    {
        if (clothCode != -1)
        {
            itemImg.sprite = clothManager.clothItemInfo[clothCode].clothSp;
            countTx.text = clothCount.ToString();
            // SetNativeSize runs after the sprite change, so the image takes the new sprite's
            // pixel size.
            itemImg.SetNativeSize();
            itemImg.gameObject.SetActive(true);

            if (stateNum == -1)
            {
                isWearableSp.gameObject.SetActive(false);
            }
            else
            {
                // stateNum picks the badge sprite from isWearableSp.
                isWearableSp.sprite = clothManager.isWearableSp[stateNum];
                isWearableSp.gameObject.SetActive(true);
            }

            countTx.gameObject.SetActive(true);
            itemBg.sprite = clothManager.ClothImgBgSprite(clothCode);
        }
        else
        {
            // Empty slots use the first cloth type background.
            itemBg.sprite = clothManager.clothTypeSp[0];
            countTx.gameObject.SetActive(false);
            itemImg.gameObject.SetActive(false);
            isWearableSp.gameObject.SetActive(false);
        }
    }
    public void ClickItem()
    {
        // A visible badge makes the slot selectable even when clothCode is -1.
        if (!isWearableSp.gameObject.activeSelf)
        {
            if (clothCode > -1)
            {
                clothManager.SelectedInventoryClothItemInfo(this);
            }
            else
            {
                Debug.Log("ClickItem");
                clothManager.sellItemIndex = 0;
            }
        }
        else
        {
            clothManager.SelectedInventoryClothItemInfo(this);
        }

        // Setting parent keeps the frame's world position, so localPosition is then reset to
        // centre it on this slot.
        clothManager.selectClothFrame.transform.parent = this.transform;
        clothManager.selectClothFrame.transform.localPosition = new Vector2(0, 0);
        clothManager.selectClothFrame.gameObject.SetActive(true);
    }
   
}
