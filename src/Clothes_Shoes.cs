/*
 * Asset holding a name and the left and right shoe sprites, created from the Table/Shoes menu
 * entry.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Shoes", menuName = "Table/Shoes", order = 5)]
public class Clothes_Shoes: ScriptableObject
{
    [SerializeField]
    public string name;

    [SerializeField]
    public Sprite left_shoes;

    [SerializeField]
    public Sprite right_shoes;
}
