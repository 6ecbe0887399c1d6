/*
 * Unity asset type for one top, created from Table/Top, holding a name, a center sprite, sleeve
 * and sleeveless shoulder sprite pairs, and two pairs of arm sprites.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Top", menuName = "Table/Top", order = 3)]
public class Clothes_Top : ScriptableObject
{
    [SerializeField]
    public string name;

    [SerializeField]
    public Sprite center;

    [SerializeField]
    //sleeve
    public Sprite left_shoulder_sleeve;

    [SerializeField]
    public Sprite right_shoulder_sleeve;

    [SerializeField]
    //sleeveless
    public Sprite left_shoulder_sleeveless;

    [SerializeField]
    public Sprite right_shoulder_sleeveless;

    [SerializeField]
    public Sprite left_arm1;

    [SerializeField]
    public Sprite right_arm1;

    [SerializeField]
    public Sprite left_arm2;

    [SerializeField]
    public Sprite right_arm2;

}
