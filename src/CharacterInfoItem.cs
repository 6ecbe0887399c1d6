/*
 * Holds one character's data as a Unity asset: rank, level and experience tables, and the clothing
 * worn with per-slot effect values that the two methods total.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "characterInfo", menuName = "characterInfo")]
public class CharacterInfoItem : ScriptableObject
{
    public int code, rank, effectCode;
    public int upgradable = 1, allocatedIndex = -1;
    public string name;
    public Sprite characterSp;
    public bool isGold;

    public double[] expArr;
    public int[] limitCost;
    public int lv;
    public double exp;
    public int expendLv;

    public float professionalRate, nomalRate;

    [Header("clothInfo")]
    public int topCode, pantsCode, shoesCode;
    public int[] inventoryIndex = new int[] { -1, -1, -1};
    public float[] clothEffectsArr = new float[3];
    public float[] clothExpEffectArr = new float[3];
    public float characterTotalClothEffect, characterTotalClothExpEffect;

    /// <summary>
    /// Sums every slot and caches the result in the field; for example {0.1, 0.2, 0} gives 0.3, and
    /// an empty array gives 0.
    /// </summary>
    public float TotalClothExpEffect()
    {
        characterTotalClothExpEffect = 0;
        for(int a = 0; a < clothExpEffectArr.Length; a++)
        {
            characterTotalClothExpEffect += clothExpEffectArr[a];
        }
        return characterTotalClothExpEffect;
    }

    /// <summary>
    /// Same summing for clothEffectsArr, overwriting the cached total on each call.
    /// </summary>
    public float TotalClothEffect()
    {
        characterTotalClothEffect = 0;
        for(int a = 0; a < clothEffectsArr.Length; a++)
        {
            characterTotalClothEffect += clothEffectsArr[a];
        }
        return characterTotalClothEffect;
    }
}
