using UnityEngine;
using UnityEngine.UI;
public class WearingClothMenuItem : MonoBehaviour
{
    public WearingManager wearingManager;
    public ClothManager clothManager;

    //ClothManager내의 inventoryClothItemArr 배열의 인덱스
    public int index;
    public float effectValue;       //생산속도, 경험치 값(옷 정보)
    public float expEffectValue;    //경험치 값(옷 정보)

    public Image clothImg;
    public Image clothImgBg;
    public Image isWearableImg;     //착용가능 상태 이미지(착용불, 착용가능, 착용됨, 이벤트의상인벤, 다른앱에서착용중)
    public Button clothBt;
    public int clothCode = -1;      //옷의 code 
    public int stateNum = -1;       //isWearable를 판별할 stateNum


    //Item이 보이기 시작할 때 옷의 정보로 셋팅
    public void Display()
    {
        // clothCode -1 marks an empty slot. A cloth that is not wearable is hidden the same way.
        if (clothCode > -1)
        {
            if(clothManager.clothItemInfo[clothCode].isWearable)
            {
                clothImgBg.sprite = clothManager.ClothImgBgSprite(clothCode);
                this.clothImg.sprite = clothManager.clothItemInfo[clothCode].clothSp;
                this.clothImg.SetNativeSize();
                //착용
                //이미 선택된 캐릭터에게 착용하고 있는 옷
                if (this.stateNum == -1)
                {
                    // stateNum -1 hides the state marker. Other values index
                    // clothManager.isWearableSp.
                    this.isWearableImg.gameObject.SetActive(false);
                }
                else
                {
                    //isWearable상태에 따른 sprite 설정
                    this.isWearableImg.sprite = wearingManager.clothManager.isWearableSp[this.stateNum];
                    this.isWearableImg.gameObject.SetActive(true);
                }
                this.clothImgBg.gameObject.SetActive(true);
            }
            else
                this.clothImgBg.gameObject.SetActive(false);
        }
        else
            this.clothImgBg.gameObject.SetActive(false);
    }

    public void Click()
    {   //착용 가능 상태고,
        // Reacts only to a wearable cloth that no character wears (characterCode -1), and only
        // when stateNum is -1 or 0. A cloth already worn in the same clothType slot (0 to 2) is
        // taken off first, so each type holds at most one cloth.
        if (clothManager.clothItemInfo[clothCode].isWearable
            //다른 캐릭터가 착용하지 않는 상태면
            && clothManager.inventoryClothItemArr[index].characterCode == -1)
        {
            //해당 옷의 clothType(0,1,2)을 알아낸다.
            int clothType = clothManager.clothItemInfo[clothCode].clothType;
            //장착한 옷 0,1,2중에 한 종류를 착용중인 번호는 0,1이다.
            //착용된 3->1,   2->0,   1->0
            if (this.stateNum < 1)
            {
                //WaringPopup에 Item의 index, code에 관한 정보를 저장한다.
                if (this.wearingManager.wearClothInfo[clothType].code > -1)
                {
                    //착용하고 있던 옷은 착용 취소
                    wearingManager.CancelWearingCloth(clothType);
                }
                // Runs after any previous cloth of this type has been cancelled.
                wearingManager.ClickClothInventoryItem(index);
            }
        }
        //눌린 아이템의 index, code 정보를 WearingPopup내의 wearClothInfo에 저장
        
    }
}
