/*
 * One character entry in the wearing popup. Display shows the character's sprite, level and rank
 * badge from characterInfo at characterCode. Click passes the entry's num, not characterCode, to
 * WearingManager.ClickCharacter.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class WearingCharacterMenuItem : MonoBehaviour
{
    [Header("scripts")]
    public WearingManager wearingManager;
    public CharacterManager characterManager;
    public Image characterImgBg;
    public Image characterImg;
    public Button characterBt;
    public Text characterLvTx;
    [Header("Objs")]
    public int num = -1;
    public int characterCode = -1;
    public GameObject[] rankObj = new GameObject[3];
    


    //Item이 보이기 시작할 때 캐릭터의 정보로 셋팅
    public void Display()
    {
        this.characterImg.sprite = characterManager.characterInfo[characterCode].characterSp;
        this.characterLvTx.text = "Lv." + characterManager.characterInfo[characterCode].lv;
        //----
        for (int i = 0; i < rankObj.Length; ++i)
        {
            // Badges map rank 1–3 to rankObj 0–2, so rank 2 shows only rankObj[1]; a rank outside
            // that range shows no badge.
            if (i == characterManager.characterInfo[characterCode].rank - 1)
            {
                this.rankObj[i].gameObject.SetActive(true);
            }
            else
            {
                this.rankObj[i].gameObject.SetActive(false);
            }
        }
    }

    //CharacterMenuItem 햄버거 버튼을 누르면
    //WearingPopup내의 ClickCharacter가 실행됨
    //characterCode는 해당 아이템 보유한 characterInfo가 몇 번째인지 알 수 있음.
    public void Click()
    {
        wearingManager.ClickCharacter(num);
    }
}
