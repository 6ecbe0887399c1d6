/*
 * Tracks two kinds of tiered achievements, repeatable and one-time ("common"), each with a
 * progress count and a current tier saved in PlayerPrefs under a key made of the kind plus the
 * array index. Load restores counts and tiers and lights newIcon when a current goal is already
 * met. The AddCount methods increment and save a count, then either refresh the open popup row or
 * light the icon. The Receive methods subtract the goal from the count, pay diamonds through
 * GameManager, advance the tier and refresh the row. Every parallel array is indexed by the same
 * achievement code, so all of them must match the info arrays in length and order.
 */
using UnityEngine;
using UnityEngine.UI;

public class Achievement : MonoBehaviour
{
    //업적 ui
    public GameObject achievementPopup;
    public GameObject newIcon;

    //반복 업적
    [Header("RepeatAchievement")]
    public Achievement_Info[] repeatAchievement;
    /// <summary>
    /// Tier index into the matching entry's achievementGoal and achievementReward; the count is
    /// progress kept since the last claim, so any surplus carries over.
    /// </summary>
    public int[] repeatAchievementLevel;
    public int[] repeatAchievementCount;

    //반복 업적 text
    public Text[] repeatCountText;
    public Text[] repeatLevelText;
    public Text[] repeatRewardText;
    public Slider[] repeatSlider;
    public Button[] repeatRewardButton;

    //일반 업적
    [Header("CommonAchievement")]
    public Achievement_Info[] commonAchievement;
    public int[] commonAchievementLevel;
    public int[] commonAchievementCount;

    //일반 업적 text
    public Text[] commonCountText;
    public Text[] commonLevelText;
    public Text[] commonRewardText;
    public Slider[] commonSlider;
    public Button[] commonRewardButton;

    public void Load()
    {
        //반복 업적
        for (int i = 0; i < repeatAchievement.Length; i++)
        {
            repeatAchievementCount[i] = PlayerPrefs.GetInt("repeatAchievementCount" + i, 0);
            repeatAchievementLevel[i] = PlayerPrefs.GetInt("repeatAchievementLevel" + i, 0);

            int level = repeatAchievementLevel[i];

            // No bound check here, because claiming never raises a repeat level past the last goal
            // index.
            if (repeatAchievement[i].achievementGoal[level] <= repeatAchievementCount[i])
            {
                Debug.Log("repeat" + i);
                newIcon.SetActive(true);
            }
        }

        //일반 업적
        for (int i = 0; i < commonAchievement.Length; i++)
        {
            commonAchievementCount[i] = PlayerPrefs.GetInt("commonAchievementCount" + i, 0);
            commonAchievementLevel[i] = PlayerPrefs.GetInt("commonAchievementLevel" + i, 0);

            int maxLevel = commonAchievement[i].achievementGoal.Length;
            int level = commonAchievementLevel[i];

            // A common level equals the goal count after the final claim, and this check keeps the
            // index in range; with goals {10, 50}, two claims leave level 2 and no icon is lit.
            if (level < maxLevel && commonAchievement[i].achievementGoal[level] <= commonAchievementCount[i])
            {
                Debug.Log("common" + i);
                newIcon.SetActive(true);
            }
        }
    }

    //업적 popup 열기
    public void OpenPopup()
    {
        for (int i = 0; i < repeatAchievement.Length; i++)
        {
            UpdateRepeatAchievementUI(i);
        }
        for (int i = 0; i < commonAchievement.Length; i++)
        {
            UpdateCommonAchievementUI(i);
        }
        achievementPopup.SetActive(true);

        // The icon is cleared on opening and is lit again only by an AddCount call made while the
        // popup is closed.
        newIcon.SetActive(false);
    }

    //반복 업적 ui 업데이트
    private void UpdateRepeatAchievementUI(int achievementCode)
    {
        int level = repeatAchievementLevel[achievementCode];
        // Shows progress as "count/goal", for example "7/10"; ToString("F0") on an int prints
        // whole digits.
        repeatCountText[achievementCode].text = repeatAchievementCount[achievementCode].ToString("F0") + "/" + repeatAchievement[achievementCode].achievementGoal[level].ToString("F0");

        // Fill is count divided by goal, for example 5/10 gives 0.5; a count past the goal gives a
        // ratio above 1.
        repeatSlider[achievementCode].value = (float)repeatAchievementCount[achievementCode] / (float)repeatAchievement[achievementCode].achievementGoal[level];
        
        // The last tier is labelled as repeating, since claiming there keeps the same level and
        // goal.
        if (level == repeatAchievement[achievementCode].achievementGoal.Length - 1)
        {
            repeatLevelText[achievementCode].text = "반복";
        }
        else
        {
            repeatLevelText[achievementCode].text = "Lv." + (level + 1).ToString();
        }

        repeatRewardText[achievementCode].text = repeatAchievement[achievementCode].achievementReward[level].ToString("F0");

        // This only enables the button; it is disabled again in ReceiveDiamond_RepeatAchievement.
        if(repeatAchievement[achievementCode].achievementGoal[level] <= repeatAchievementCount[achievementCode])
        {
            repeatRewardButton[achievementCode].interactable = true;
        }
    }

    //일반 업적 ui 업데이트
    private void UpdateCommonAchievementUI(int achievementCode)
    {
        int maxLevel = commonAchievement[achievementCode].achievementGoal.Length;
        int level = commonAchievementLevel[achievementCode];

        // Past the last tier the row shows the finished state instead of indexing the goal array.
        if (level < commonAchievement[achievementCode].achievementGoal.Length)
        {
            commonCountText[achievementCode].text = commonAchievementCount[achievementCode].ToString("F0") + "/" + commonAchievement[achievementCode].achievementGoal[level].ToString("F0");
            commonSlider[achievementCode].value = (float)commonAchievementCount[achievementCode] / (float)commonAchievement[achievementCode].achievementGoal[level];
            commonLevelText[achievementCode].text = "Lv." + (level + 1).ToString();

            commonRewardText[achievementCode].text = commonAchievement[achievementCode].achievementReward[level].ToString("F0");
        }
        else
        {
            commonCountText[achievementCode].text = "Max";
            commonSlider[achievementCode].value = 1;
            commonLevelText[achievementCode].text = "완료";

            commonRewardText[achievementCode].text = "완료";
        }

        if(level < maxLevel && commonAchievement[achievementCode].achievementGoal[level] <= commonAchievementCount[achievementCode])
        {
            commonRewardButton[achievementCode].interactable = true;
        }
    }

    //업적카운트+1 반복형
    public void RepeatAchievement_AddCount(int achievementCode)
    {
        // Level is read before the increment, which changes only the count.
        int level = repeatAchievementLevel[achievementCode];

        repeatAchievementCount[achievementCode]++;
        PlayerPrefs.SetInt("repeatAchievementCount" + achievementCode, repeatAchievementCount[achievementCode]);

        if (achievementPopup.activeSelf)
        {
            UpdateRepeatAchievementUI(achievementCode);
        }

        // With the popup open, the refreshed row's button already signals the reward, so the icon
        // is lit only while it is closed.
        if (repeatAchievement[achievementCode].achievementGoal[level] <= repeatAchievementCount[achievementCode] && !achievementPopup.activeSelf)
        {
            newIcon.SetActive(true);
        }
    }

    //업적카운트+1 일반형
    public void CommonAchievement_AddCount(int achievementCode)
    {
        int level = commonAchievementLevel[achievementCode];
        int maxLevel = commonAchievement[achievementCode].achievementGoal.Length;

        commonAchievementCount[achievementCode]++;
        PlayerPrefs.SetInt("commonAchievementCount" + achievementCode, commonAchievementCount[achievementCode]);

        if (achievementPopup.activeSelf)
        {
            UpdateCommonAchievementUI(achievementCode);
        }

        // The level check avoids indexing past the goals once every common tier has been claimed.
        if (level < maxLevel && commonAchievement[achievementCode].achievementGoal[level] <= commonAchievementCount[achievementCode] && !achievementPopup.activeSelf)
        {
           newIcon.SetActive(true);
        }
    }

    //보상 받기 반복형
    public void ReceiveDiamond_RepeatAchievement(int achievementCode)
    {
        // Here maxLevel is the last valid index, unlike the common methods, where it is the array
        // length.
        int maxLevel = repeatAchievement[achievementCode].achievementGoal.Length - 1;
        int level = repeatAchievementLevel[achievementCode];

        if (repeatAchievement[achievementCode].achievementGoal[level] <= repeatAchievementCount[achievementCode])
        {
            // Subtracting the goal keeps the surplus: goals {5, 20} with count 7 at level 0 become
            // count 2 at level 1.
            repeatAchievementCount[achievementCode] -= repeatAchievement[achievementCode].achievementGoal[level];
            PlayerPrefs.SetInt("repeatAchievementCount" + achievementCode, repeatAchievementCount[achievementCode]);

            int diaReward = repeatAchievement[achievementCode].achievementReward[level];
            GameManager.gameManager.GetDia(diaReward);

            // At the last tier the level stays, so the same goal and reward can be claimed again
            // and again.
            if (repeatAchievementLevel[achievementCode] < maxLevel)
            {
                repeatAchievementLevel[achievementCode]++;
                PlayerPrefs.SetInt("repeatAchievementLevel" + achievementCode, repeatAchievementLevel[achievementCode]);
            }
            // Disabled first; the refresh below enables it again when the remaining count still
            // meets the new goal.
            repeatRewardButton[achievementCode].interactable = false;

            UpdateRepeatAchievementUI(achievementCode);
        }
    }

    //보상 받기 일반형
    public void ReceiveDiamond_CommonAchievement(int achievementCode)
    {
        int maxLevel = commonAchievement[achievementCode].achievementGoal.Length;
        int level = commonAchievementLevel[achievementCode];

        // Once every tier is claimed, a click changes nothing, not even the button state.
        if (level < maxLevel)
        {
            if (commonAchievement[achievementCode].achievementGoal[level] <= commonAchievementCount[achievementCode])
            {
                commonAchievementCount[achievementCode] -= commonAchievement[achievementCode].achievementGoal[level];
                PlayerPrefs.SetInt("commonAchievementCount" + achievementCode, commonAchievementCount[achievementCode]);

                int diaReward = commonAchievement[achievementCode].achievementReward[level];
                GameManager.gameManager.GetDia(diaReward);

                // Level may reach the goal count, which UpdateCommonAchievementUI shows as the
                // finished state.
                commonAchievementLevel[achievementCode]++;
                PlayerPrefs.SetInt("commonAchievementLevel" + achievementCode, commonAchievementLevel[achievementCode]);
            }
            // Disabled even when the goal was not met; the refresh re-enables it only if the
            // achievement is eligible.
            commonRewardButton[achievementCode].interactable = false;

            UpdateCommonAchievementUI(achievementCode);
        }
    }
}

/// <summary>
/// One achievement's tiers: the goal count and the diamond reward of each.
/// </summary>
[System.Serializable]
public class Achievement_Info
{
    /// <summary>
    /// Goal and reward share the tier index, so achievementReward needs at least as many entries as
    /// achievementGoal.
    /// </summary>
    public int[] achievementGoal;
    public int[] achievementReward;
}
