/*
 * Keeps the user's level, exp and name, shows them in the header and runs a once-a-second play
 * timer. Ini builds the per-level exp tables and LoadData reads the saved values. Setting needs
 * both, since maxExp comes from expArr[userLv], and a zero there would make the slider divide by
 * zero. GetUserExp adds exp, levels up as many times as it covers and writes level and exp to
 * prefs; the timer's Save each second makes those writes stick. Escape opens a quit popup, whose
 * button closes the app.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Advertisements;

public class Main : MonoBehaviour
{
    [Header("Scripts")]
    public SaveLoad saveLoad;

    [Header("objs")]
    public Text userExpEffectTx;

    public GameObject quitGamePopup;

    public GameObject congratulateUserLvUpPopup;
    public Text congratulateUserLvUpTx;

    [Header("userInfo")]

    int userLv;
    double userExp;
    public string userName;
    double maxExp;

    public Text userNameTx;
    public Text userLvTx;
    public Slider userExpSlider;
    public Text userExpTx;

    [Header("Values")]
    public double[] expArr = new double[101];

    /// <summary>
    /// expRate[n] is the growth factor between levels n-1 and n, filled by ExpRateIni.
    /// </summary>
    public float[] expRate = new float[101];

    IEnumerator pt;

    public int UserLv
    {
        get { return userLv; }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(quitGamePopup.gameObject.activeSelf==false)
            {
                quitGamePopup.gameObject.SetActive(true);
            }
        }
    }

    public void QuitBt()
    {
        Application.Quit();
    }

    public void Ini()
    {
        //유저 경험치 배율
        ExpRateIni();
        //유저 경험치
        UserExpIni();
    }

    public void LoadData()
    {
        userLv = ObscuredPrefs.GetInt("userLv", 1);
        userName = ObscuredPrefs.GetString("userName", string.Empty);
        

        string userExpText = ObscuredPrefs.GetString("userExp", "0");
        userExp = double.Parse(userExpText);
    }

    public void Setting()
    {
        userExpEffectTx.gameObject.SetActive(false);

        //최고경험치 기초 세팅
        maxExp = expArr[userLv];
        UserInfoText();
       
        StartPlayTime();
    }
    public void StartPlayTime()
    {
        // Checking pt keeps a second call from starting another timer.
        if (pt == null)
        {
            pt = PlayTimeCoroutine();
            StartCoroutine(pt);
        }
    }

    /// <summary>
    /// Flushes prefs every second, adds to repeat achievement 0, roughly one count per second
    /// played, and counts a chat ban down.
    /// </summary>
    IEnumerator PlayTimeCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            ObscuredPrefs.Save();
            saveLoad.achievement.RepeatAchievement_AddCount(0);
            saveLoad.chatManager.BanTime();
        }
    }

    void ExpRateIni()
    {
        expRate[1] = 0;

        // The rates are 2 for levels 1 to 4, 1.5 for 5 to 10, 1.25 for 11 to 30 and 1.1042 from 31
        // on.
        for (int i = 1; i < expRate.Length; i++)
        {
            if (i < 5)
            {
                expRate[i] = 2f;
            }
            else if (5 <= i && i < 11)
            {
                expRate[i] = 1.5f;
            }
            else if (11 <= i && i < 31)
            {
                expRate[i] = 1.25f;
            }
            else
            {
                expRate[i] = 1.1042f;
            }
        }
    }

    void UserExpIni()
    {
        expArr[0] = 0;
        expArr[1] = 60;
        // Levels 2 to 10 grow forward and are rounded down to a multiple of 10: 60*2 gives 120,
        // then 240 and 480, then 480*1.5 gives 720, then 1080.
        for (int i = 2; i <= 10; i++)
        {
            expArr[i] = 10 * (int)(expArr[i - 1] * expRate[i] / 10);
        }

        // Levels 11 to 29 are worked backward from a fixed value at level 30; for example,
        // 475000/1.25 gives 380000 for level 29.
        expArr[30] = 475000;
        for (int i = 29; i > 10; i--)
        {
            expArr[i] = expArr[i + 1] / expRate[i];
        }

        // Above level 30, each level multiplies the one before; level 31 comes to about 524,495.
        for (int i = 31; i < expArr.Length; i++)
        {
            expArr[i] = expArr[i - 1] * expRate[i];
        }
    }
    
    public void UserInfoText()
    {
        userNameTx.text = userName;
        userLvTx.text = userLv.ToString();

        UserExpSlider(userExp);
    }

    public void UserExpSlider(double exp)
    {
        userExpSlider.value = (float)(exp / maxExp);
        userExpTx.text = saveLoad.calculator.ChangeNumber(exp)+"/"+saveLoad.calculator.ChangeNumber(maxExp);
    }

    public void GetUserExp(double exp)
    {
        // For example, at level 1 with 50 exp, a gain of 100 gives 150, which reaches 60 and
        // leaves 90 at level 2; 90 is below 120, so the loop stops there.
        userExp += exp;
        // Loops so one large gain can pass several levels, carrying the leftover exp each time, up
        // to the last level in expArr.
        while (userLv < expArr.Length - 1 && userExp >= expArr[userLv])
        {
            userExp -= expArr[userLv];
            userLv++;
            ObscuredPrefs.SetInt("userLv", userLv);
            Debug.Log("userLv = " + userLv);

            maxExp = expArr[UserLv];
            userLvTx.text = userLv.ToString();

            // The popup text only shows userLv-1 to userLv, so a gain across several levels leaves
            // just the last step on screen.
            OpenCongratulateUserLvUpPopup();

            saveLoad.achievement.RepeatAchievement_AddCount(2);
        }
        ObscuredPrefs.SetString("userExp", userExp.ToString());

        UserExpSlider(userExp);
        userExpEffectTx.text = "exp +" + saveLoad.calculator.ChangeNumber(exp);
        // Turning the label off and then on again makes it re-enable even if it is still showing
        // from an earlier gain.
        userExpEffectTx.gameObject.SetActive(false);
        userExpEffectTx.gameObject.SetActive(true);

        for (int i = 0; i < saveLoad.clothManager.clothMenuList.Count; i++)
        {
            saveLoad.clothManager.clothMenuList[i].Display();
        }
    }

    public void OpenCongratulateUserLvUpPopup()
    {
        congratulateUserLvUpTx.text = "레벨업!\n" +
            "축하합니다!\n" +
            "Lv." + (userLv - 1) + " -> Lv." + userLv;

        congratulateUserLvUpPopup.SetActive(true);
        
    }
}
