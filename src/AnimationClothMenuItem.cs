using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This is one entry in the clothing menu. clothIndex picks the item inside its type, and clothCode
/// picks its sprite info.
/// </summary>
public class AnimationClothMenuItem : MonoBehaviour
{
    public AnimationManager animationManager;

    public int clothIndex;
    public int clothCode; //아이템 코드, 옷 종류를 나타낸다.
    public Image clothImg;
    public int stateNum; //0이면 착용 안함 1이면 착용중   
    public Image stateImg;
    public int characterNum;
    public int clothType; //상의 하의 신발
    public Text stateTx;

    //아이템을 소지하고 있는지
    public bool wasMade; //true 면 만들어진 옷 false 면 안만들어진 옷

    public void Display()
    {
        clothImg.sprite = animationManager.clothManager.clothItemInfo[clothCode].clothSp;
        clothImg.SetNativeSize();

        // An item that has not been made shows "???" on top of its sprite.
        if (!wasMade)
        { 
            //wasMade 가 false이면 (옷이 만들어지지 않았을 경우)
            stateTx.text = "???";

            stateTx.gameObject.SetActive(true);
            stateImg.gameObject.SetActive(true);
        }
        else
        { 
            //wasMade가 true이면 
            if(stateNum == 0)
            {
                //착용중이 아니면 아이콘 끄고
                stateImg.gameObject.SetActive(false);
            }
            else
            {
                //착용중이면 아이콘 , 텍스트 활성화
                stateTx.text = "착용중";
                stateTx.gameObject.SetActive(true);
                stateImg.gameObject.SetActive(true);
            }            
        }
    }

    public void Click()
    {
        Debug.Log("Click");
        if(clothType == 0)
        {
            //상의의 경우
            animationManager.SetTop(animationManager.slotNum, clothIndex);
            if (characterNum == 0)
            {
                //소녀 의상 갈아입히기
                animationManager.girlSetting.SelectClothes_Top(clothIndex, false); //false면 판매할 의상이 아니라 착용
                animationManager.girlSetting.Apply();
            }
            else if (characterNum == 1)
            {
                //소년 의상 갈아입히기
                animationManager.boySetting.SelectClothes_Top(clothIndex);
            }
            else if(characterNum == 2)
            {
                animationManager.fatGirlSetting.SelectClothes_Top(clothIndex);
            }
            else if (characterNum == 3)
            {
                animationManager.fatBoySetting.SelectClothes_Top(clothIndex);
            }
        }
        else if(clothType == 1)
        {
            //하의의 경우
            animationManager.SetPants(animationManager.slotNum, clothIndex);
            if (characterNum == 0)
            {
                //소녀 의상 갈아입히기
                animationManager.girlSetting.SelectClothes_Pants(clothIndex, false);
                animationManager.girlSetting.Apply();
            }
            else if (characterNum == 1)
            {
                //소년 의상 갈아입히기
                animationManager.boySetting.SelectClothes_Pants(clothIndex);
            }
            else if (characterNum == 2)
            {
                animationManager.fatGirlSetting.SelectClothes_Pants(clothIndex);
            }
            else if (characterNum == 3)
            {
                animationManager.fatBoySetting.SelectClothes_Pants(clothIndex);
            }
        }
        else
        {
            //신발의 경우
            animationManager.SetShoes(animationManager.slotNum, clothIndex);
            if (characterNum == 0)
            {
                //소녀 의상 갈아입히기
                animationManager.girlSetting.SelectClothes_Shoes(clothIndex, false);
                animationManager.girlSetting.Apply();
            }
            else if (characterNum == 1)
            {
                //소년 의상 갈아입히기
                animationManager.boySetting.SelectClothes_Shoes(clothIndex);
            }
        }
    }
}
