/*
 * Holds the message and sender Text components of one pooled chat row.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ChatMessage
{
    public Text textObject;
    public Text nameText;
}
