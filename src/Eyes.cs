/*
 * Asset holding an array of eye sprites, created from Table/Eyes.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Eyes", menuName = "Table/Eyes", order = 2)]
public class Eyes : ScriptableObject
{
    [SerializeField]
    public Sprite[] color;
}
