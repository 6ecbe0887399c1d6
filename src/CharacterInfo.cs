using UnityEngine;

/// <summary>
/// The art tables the CharacterSetting_* scripts dress their characters from, reached through the
/// static characterInfo that the scene's one instance sets in Awake.
/// </summary>
public class CharacterInfo : MonoBehaviour
{
    public static CharacterInfo characterInfo;

    public Sprite nothing;                  //빈 이미지

    [Header("girl")]
    public Hair[] hair;
    public Eyes[] eyes;
    public Sprite[] mouth;
    public Clothes_Top[] clothes_top;
    public Clothes_Pants[] clothes_pants;
    public Clothes_Shoes[] clothes_shoes;

    [Header("boy")]
    public Hair[] boyHair;
    public Eyes boyEyes;
    public Sprite[] boysMouth;
    public Clothes_Top[] boyClothes_top;
    public Clothes_Pants[] boyClothes_pants;
    public Clothes_Shoes[] boyClothes_shoes;

    [Header("fat")]
    public Clothes_Top[] fatGirlClothes_top;
    public Clothes_Pants[] fatGirlClothes_pants;
    public Clothes_Top[] fatBoyClothes_top;
    public Clothes_Pants[] fatBoyClothes_pants;

    void Awake()
    {
        characterInfo = this;
    }
}
