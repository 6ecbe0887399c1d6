/*
 * Shows a red warning in the Description text whenever the chat settings AppId is empty and clears
 * it otherwise, in edit mode as well as play mode.
 */
using UnityEngine;
       
using UnityEngine.UI;
[ExecuteInEditMode]
public class ChatIdCheckerUI : MonoBehaviour {



    public Text Description;

	// Update is called once per frame
	void Update ()
    {
        if (string.IsNullOrEmpty(ChatSettings.Instance.AppId))
        {
            this.Description.text = "<Color=Red>WARNING:</Color>\nTo run this demo, please set the Chat AppId in the ChatSettings file.";
        }
        else
        {
            this.Description.text = string.Empty;
        }
	}
}
