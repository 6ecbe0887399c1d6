/*
 * Unity asset type, created from the Create menu at Table/Pants, holding a name and six sprites
 * for one pair of pants.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Pants", menuName = "Table/Pants", order = 4)]
public class Clothes_Pants: ScriptableObject
{
    [SerializeField]
    public string name;
    [SerializeField]
    public Sprite center;
    [SerializeField]
    public Sprite hip2;
    [SerializeField]
    public Sprite left_leg1;
    [SerializeField]
    public Sprite right_leg1;
    [SerializeField]
    public Sprite left_leg2;
    [SerializeField]
    public Sprite right_leg2;
}
