/*
 * Asset with separate front and back hair sprite arrays, created from Table/Hair.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "Hair", menuName = "Table/Hair", order = 1)]
public class Hair : ScriptableObject
{
    [SerializeField]
    public Sprite[] front_hair;
    [SerializeField]
    public Sprite[] back_hair;
}
