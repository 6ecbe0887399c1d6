using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One line of the chat panel: the message and the sender's name.
/// </summary>
public class TextTest : MonoBehaviour
{
    public Text text;
    public new Text name;
}
