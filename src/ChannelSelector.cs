using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChannelSelector : MonoBehaviour, IPointerClickHandler {

    public string Channel;

    /// <summary>To avoid too many Text updates.</summary>
    public void SetChannel(string channel)
    {
        this.Channel = channel;
        // A Text must exist on this object or its children.
        Text t = this.GetComponentInChildren<Text>();
        t.text = this.Channel;
    }

    // this is done via event interfaces to allow group-wise hiding of the GameObject (in ChatNewGui.OnSelectionChanged). Hiding the IPointerClickHandler component would not have the desired result

    public void OnPointerClick(PointerEventData eventData)
    {
        // Looks up the chat GUI on every click, so a ChatManager must exist in the scene or this
        // throws.
        ChatManager chatNewGui = GameObject.FindObjectOfType<ChatManager>();


        chatNewGui.ShowChannel(this.Channel);
    }
}
