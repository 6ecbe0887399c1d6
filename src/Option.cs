/*
 * Restores the sound and chat flags (1 on, 0 off, default 1) from ObscuredPrefs at Start and saves
 * them on each change. Each setting has a toggle pair, index 0 for on and 1 for off. Turning sound
 * off disables the background, sales and material audio sources. Turning chat on shows the chat
 * panel and connects the chat manager.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class Option : MonoBehaviour
{
    public SaveLoad saveLoad;
    public GameObject chatObj;
    public GameObject optionWindowObj;

    public AudioSource backgroundAd;
    public AudioSource[] salesAd = new AudioSource[11];
    public AudioSource[] materialAd = new AudioSource[6];
    public int sound = 1;
    public int chat = 1;

    public Toggle[] soundToggle = new Toggle[2];
    public Toggle[] chatToggle = new Toggle[2];

    void Start()
    {
        sound = ObscuredPrefs.GetInt("sound", 1);
        // Only the off case changes the toggles, so the on state stays as set in the scene.
        if (sound == 0)
        {
            soundToggle[0].isOn = false;
            soundToggle[1].isOn = true;
        }
        SoundUpdate();

        chat = ObscuredPrefs.GetInt("chat",1);
        ChatUpdate();
        if (chat == 0)
        {
            chatToggle[0].isOn = false;
            chatToggle[1].isOn = true;
        }
    }

    public void OnSound()
    {
        // Acts only when this toggle is the one now on, so the handler does nothing when its
        // toggle is switched off.
        if (soundToggle[0].isOn)
        {
            Debug.Log("ON");
            sound = 1;
            SetSound(sound);
            SoundUpdate();
        }
    }

    public void OffSound()
    {
        if (soundToggle[1].isOn)
        {
            Debug.Log("OFF");
            sound = 0;
            SetSound(sound);
            SoundUpdate();
        }
    }
    void SetSound(int onOff)
    {
        ObscuredPrefs.SetInt("sound", onOff);
    }
    public void OnChat()
    {
        if (chatToggle[0].isOn)
        {
            Debug.Log("ChatON");
            chat = 1;
            SetChat(chat);
            ChatUpdate();
        }
    }

    public void OffChat()
    {
        if (chatToggle[1].isOn)
        {
            Debug.Log("chatOFF");
            chat = 0;
            SetChat(chat);
            ChatUpdate();
        }
    }

    void SetChat(int onOff)
    {
        ObscuredPrefs.SetInt("chat", onOff);
    }

    /// <summary>
    /// 옵션창 열기
    /// </summary>
    public void OpenOptionWindow()
    {
        optionWindowObj.SetActive(true);
    }

    /// <summary>
    /// 카페로 이동
    /// </summary>
    public void Community()
    {
        Application.OpenURL("https://cafe.example/community");
    }

    /// <summary>
    /// Flips the flag directly and saves it, without touching the toggle pair.
    /// </summary>
    public void SoundOnOff()
    {
        if (sound == 1)
        {
            sound = 0;
            SoundUpdate();
        }
        else
        {
            sound = 1;
            SoundUpdate();
        }
        ObscuredPrefs.SetInt("sound", sound);
    }

    public void SoundUpdate()
    {
        if (sound == 0)
            OffAllSound();
        else
            OnAllSound();
    }

    /// <summary>
    /// Disabling the AudioSource components silences them without changing their volume.
    /// </summary>
    void OffAllSound()
    {
        backgroundAd.enabled = false;

        for (int i = 0; i < salesAd.Length; i++)
        {
            salesAd[i].enabled = false;
        }
        for (int i = 0; i < materialAd.Length; i++)
        {
            materialAd[i].enabled = false;
        }
    }

    void OnAllSound()
    {
        backgroundAd.enabled = true;

        for (int i = 0; i < salesAd.Length; i++)
        {
            salesAd[i].enabled = true;
        }
        for (int i = 0; i < materialAd.Length; i++)
        {
            materialAd[i].enabled = true;
        }
    }

    public void ChatOnOff()
    {
        if (chat == 0)
        {
            chat = 1;
        }
        else
        {
            chat = 0;
        }
        ChatUpdate();
        ObscuredPrefs.SetInt("chat", chat);
    }

    /// <summary>
    /// Connect is called every time this runs with chat on, including from Start.
    /// </summary>
    public void ChatUpdate()
    {
        if (chat == 1)
        {
            chatObj.SetActive(true);
            saveLoad.chatManager.Connect();
        }
        else
        {
            chatObj.SetActive(false);
        }
    }
}
