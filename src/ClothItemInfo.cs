using UnityEngine;

[CreateAssetMenu(fileName = "clothItemInfo", menuName = "clothItem")]
public class ClothItemInfo : ScriptableObject
{
    public int clothCode;
    public string clothName;
    public int clothType; // 0 머리, 1 몸
    public int clothEffectCode;
    public bool isWearable; //입을 수 있는 옷>류의 의상인지
    public bool isUnique; //고유한 옷>특수한 의상인지 구분함
    public float minEffectValue; // 최솟값
    public float maxEffectValue; // 최댓값
    public float minExpEffectValue;
    public float maxExpEffectValue;
    /// <summary>
    /// Runtime values such as lv and wasMaking live on the asset and are shared by every user of
    /// it.
    /// </summary>
    public float calculationEffectValue; // 강화시 효과값이 계산 될때 현재 옷의 효과값의 eV로 계산됨

    public int[] needMaterialCodes;  // 재료
    public int[] needMaterialIndex;
    public int[] needMaterialCounts; // 재료 수
    public float makingTime;  // 제작시간
    public double designCost; // 옷 제작구입가격
    public double salesCost;  // 옷 판매가격
    public double designExp;  // 옷 제작승급시 플레이어 경험치
    public double userMakingExp;  // 옷 제작시 플레이어 경험치
    public double characterMakingExp; // 옷 제작시 캐릭터 경험치
    public double salesWorkload;      // 옷 판매소비량
    public double characterSalesExp;  // 옷 판매시 캐릭터 경험치
    public double userSalesExp;       // 옷 판매시 유저 경험치

    public Sprite clothSp;

    public int wasMaking;
    public int lv; // 도안레벨

    public int diaCost;

    public int animationCharacterNum; // 옷 애니메이션이 다른 캐릭터의 애니메이션 숫자를 따올 때 사용

    /// <summary>
    /// codes and counts pair up by index, so counts must be at least as long as codes.
    /// </summary>
    public void SetClothMaterials(int[] codes, int[] counts)
    {
        // needMaterialIndex is reset to six zeros on every call.
        needMaterialIndex = new int[6];
        needMaterialCodes = new int[codes.Length];
        needMaterialCounts = new int[counts.Length];
        for(int i =0;i<codes.Length;i++)
        {
            needMaterialCodes[i] = codes[i];
            needMaterialCounts[i] = counts[i];
        }
    }

}
