/*
 * Keeps a chat log of at most maxMessage Text objects under chatPanel, and sends the input field's
 * text when Return is pressed while it is not empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// 채팅창 구현 예제
public class ChatTest : MonoBehaviour
{
    public GameObject chatPanel;
    public GameObject textObject;
    public InputField chatBox;
    public AnimationClip animationClip;


    public int maxMessage = 50;

    [SerializeField]
    List<ChatMessage> messageList = new List<ChatMessage>();

    private void Update()
    {
        if (chatBox.text != string.Empty)
        {
            if (Input.GetKeyDown(KeyCode.Return))
            {
                SendMessageToChat(chatBox.text);
                chatBox.text = string.Empty;
                return;
            }
        }
    }

    public void SendMessageToChat(string text)
    {
        ChatMessage newMessage;

        // Once the list is full, the oldest entry's Text object is reused instead of creating a
        // new one; with maxMessage 50, the 51st message overwrites the first.
        if (messageList.Count >= maxMessage)
        {
            newMessage = messageList[0];
            messageList.Remove(newMessage);
        }
        else
        {
            newMessage = new ChatMessage();
            
            GameObject newText = Instantiate(textObject, chatPanel.transform);
            newMessage.textObject = newText.GetComponent<Text>();
        }

        newMessage.textObject.text = text;
        // Moving it to the last sibling puts a reused text at the bottom of the panel's child
        // order.
        newMessage.textObject.transform.SetAsLastSibling();
        messageList.Add(newMessage);
    }
}
