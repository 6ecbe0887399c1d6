/*
 * One tile in the material inventory grid: it shows its material's sprite and count and passes
 * clicks to MaterialManager.SelectMaterialItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaterialMenu : MonoBehaviour
{
    public MaterialManager materialManager;
    public int index;
    public int materialCount;
    public Image materialImg;
    public Text materialCountTx;

    /// <summary>
    /// Needs index and materialManager set first, as CreateMaterialItem does.
    /// </summary>
    public void Set()
    {
        materialCount = materialManager.materialItemInfo[index].materialCount;
        materialImg.sprite = materialManager.materialItemInfo[index].materialSp;
    }

    public void Display()
    {
        materialCountTx.text = materialCount.ToString();
    }

    public void ClickMaterial()
    {
        materialManager.SelectMaterialItem(index);
    }
}
