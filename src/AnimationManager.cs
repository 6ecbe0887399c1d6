/*
 * Runs a character customisation screen in Unity: it switches between Spine character objects,
 * opens one option scroll at a time, covers options above the player's level, plays poses and
 * saves each choice per slot through ObscuredPrefs. Start builds the cloth option list from
 * clothManager.clothItemInfo. Load then reads the slot and its saved values into
 * characterDisplayInfo and replays them through ClickCharacter, ClickMouth and ClickBackground.
 * BlankLv fills the level thresholds last. characterNum picks the settings object, scrolls and
 * menu buttons in use, and slotNum is appended to every saved key.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Spine.Unity.Examples;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds references wired in the Unity inspector; most arrays are sized by their initialisers, and
/// parallel arrays (level, text, image) share one index per option.
/// </summary>
public class AnimationManager : MonoBehaviour
{
    public ClothManager clothManager;
    /// <summary>
    /// Cached copy of clothManager.saveLoad.main.UserLv; every lock check re-reads it before
    /// comparing, so it is only as fresh as the last menu or popup opened.
    /// </summary>
    public int userLv = 0;

    /// <summary>
    /// Only the settings object matching characterNum is used: 0 girl, 1 boy, 2 fat girl, 3 fat
    /// boy, as the branches in DisplayCharacter and ClickPose show.
    /// </summary>
    public CharacterSetting girlSetting = null;
    public CharacterSetting_Boy boySetting = null;
    public CharacterSetting_FatGirl fatGirlSetting = null;
    public CharacterSetting_FatBoy fatBoySetting = null;

    /// <summary>
    /// Current character type, replaced by Load at start; it indexes characterSpineObj, hairScroll,
    /// eyeScroll and mouthScroll.
    /// </summary>
    public int characterNum = 0;
    /// <summary>
    /// Save slot appended to every ObscuredPrefs key, so slot 2 writes "AniCharacterHair2"; Load
    /// reads it from "AniSlotNum".
    /// </summary>
    public int slotNum = 0;

    [Header("character")]
    public GameObject[] characterSpineObj = new GameObject[7];
    /// <summary>
    /// Current look of the shown character: 0 hair, 1 hair colour, 2 eyes, 3 eye colour, 4 top, 5
    /// pants, 6 shoes. Load fills it, ClickCharacter resets it on a change of character, and the
    /// Set methods update it.
    /// </summary>
    public int[] characterDisplayInfo = new int[7];

    [Header("menuObj")]
    public Button[] menuBt = new Button[6];

    [Header("Obj")]
    public GameObject menuBtsObj;
    public GameObject scrollsObj;
    public GameObject clothScroll;
    public GameObject scrollParentObj;
    public GameObject eyeColorScroll;

    [Header("background")]
    public GameObject backgroundScroll;

    public SpriteRenderer backgroundImg;
    [Header("Hair")]
    public GameObject[] hairScroll = new GameObject[2];

    /// <summary>
    /// Unlock levels for the girl's hair options, filled by BlankLv; the Text and Image at the same
    /// index label and cover that option while userLv is below the level.
    /// </summary>
    public int[] blankHairLv_girl = new int[15];
    public Text[] blankHairTx_girl = new Text[15];
    public Image[] blankHairImg_girl = new Image[15];

    public int[] blankHairLv_boy = new int[9];
    public Text[] blankHairTx_boy = new Text[9];
    public Image[] blankHairImg_boy = new Image[9];
    [Header("eye")]
    public GameObject[] eyeScroll = new GameObject[2];
    [Header("mouth")]
    public GameObject[] mouthScroll = new GameObject[2];

    /// <summary>
    /// Indexed by the background number given to ClickBackground, which is also the value saved for
    /// the slot.
    /// </summary>
    public Sprite[] backgroundSps = new Sprite[18];
    public Image[] backgroundBlankImg = new Image[17];
    public Text[] backgroundBlankLvTx = new Text[17];
    public int[] backGroundBlankLv = new int[17];

    [Header("Pose")]
    public GameObject poseScroll;

    public GridLayoutGroup poseGrid;

    /// <summary>
    /// Indexed by the pose number ClickPose receives; ClickAction shows only the buttons the
    /// current character handles.
    /// </summary>
    public Button[] poseBts = new Button[8];
    public Image[] blankPoseImg = new Image[7];
    public Text[] blankPoseTx = new Text[7];
    public int[] blankPoseLv = new int[7];

    [Header("characterPopup")]
    public GameObject selectCharacterPopupObj;

    public Image[] blankCharacterImg = new Image[6];
    public Text[] blankCharacterLvTx = new Text[6];
    public int[] blankCharacterLv = new int[6];

    [Header("cloth")]
    public GameObject animationClothmenuPrefab;

    public GridLayoutGroup clothMenuGrid;
    /// <summary>
    /// One entry per non-null clothManager.clothItemInfo element, in list order, created once by
    /// CreateClothMenu and filtered by the top, pants and shoe menus.
    /// </summary>
    public List<AnimationClothMenuItem> clothMenuList = new List<AnimationClothMenuItem>();

    /// <summary>
    /// Builds the cloth items, restores the saved slot, then fills the lock tables; those tables
    /// stay all zero until BlankLv runs, and they are only read when a menu or the character popup
    /// opens.
    /// </summary>
    private void Start()
    {
        Debug.Log("!!!!!!!!!anima Start?!!!!!!!!!");
        CreateClothMenu();
        Load();
       
        BlankLv();
    }

    /// <summary>
    /// Fills each unlock table as an arithmetic series whose length is the array length:
    /// backgrounds 5, 10 … 85, girl hair 3, 6 … 45, boy hair 7, 10 … 31, poses 9, 18 … 63,
    /// characters 7, 14 … 42.
    /// </summary>
    private void BlankLv()
    {
        backGroundBlankLv[0] = 5;
        for (int i = 1; i < backGroundBlankLv.Length; i++)
        {
            backGroundBlankLv[i] = backGroundBlankLv[i - 1] + 5;
        }
        blankHairLv_girl[0] = 3;
        for (int i = 1; i < blankHairLv_girl.Length; i++)
        {
            blankHairLv_girl[i] = blankHairLv_girl[i - 1] + 3;
        }
        blankHairLv_boy[0] = 7;
        for (int i = 1; i < blankHairLv_boy.Length; i++)
        {
            blankHairLv_boy[i] = blankHairLv_boy[i - 1] + 3;
        }
        blankPoseLv[0] = 9;
        for (int i = 1; i < blankPoseLv.Length; i++)
        {
            blankPoseLv[i] = blankPoseLv[i - 1] + 9;
        }
        blankCharacterLv[0] = 7;
        for (int i = 1; i < blankCharacterLv.Length; i++)
        {
            blankCharacterLv[i] = blankCharacterLv[i - 1] + 7;
        }

    }

    public void OpenSelectCharacterPopup()
    {
        DisplayBlankCharacter();
        selectCharacterPopupObj.SetActive(true);
    }

    /// <summary>
    /// An option is covered while userLv is strictly below its level: at level 14 the characters
    /// needing 7 and 14 are open and the one needing 21 shows "Lv.21".
    /// </summary>
    private void DisplayBlankCharacter()
    {
        userLv = clothManager.saveLoad.main.UserLv;

        for (int i = 0; i < blankCharacterLv.Length; i++)
        {
            if (userLv < blankCharacterLv[i])
            {
                blankCharacterLvTx[i].text = "Lv." + blankCharacterLv[i];
                blankCharacterImg[i].gameObject.SetActive(true);
            }
            else
            {
                blankCharacterImg[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// With characterNum 0 or 1 (or negative) every button is enabled; 2 and 3 disable indices 0 to
    /// 3 and enable the rest; any higher type disables all of them.
    /// </summary>
    private void DisplayMenu()
    {
        if (characterNum <= 1)
        {
            for (int i = 0; i < menuBt.Length; i++)
            {
                menuBt[i].interactable = true;
            }
        }
        else if (1 < characterNum && characterNum <= 3)
        {
            for (int i = 0; i < menuBt.Length; i++)
            {
                if (i < 4)
                {
                    menuBt[i].interactable = false;
                }
                else
                {
                    menuBt[i].interactable = true;
                }
            }
        }
        else
        {
            for (int i = 0; i < menuBt.Length; i++)
            {
                menuBt[i].interactable = false;
            }
        }
    }

    /// <summary>
    /// Refreshes the covers of both the girl and boy hair lists regardless of the shown character,
    /// then shows only the hair scroll at index characterNum. With two hair scrolls, a characterNum
    /// above 1 leaves both hidden while the scroll parent is still shown.
    /// </summary>
    public void ClickHairMenu()
    {
        CloseScrolls();
        userLv = clothManager.saveLoad.main.UserLv;

        for (int i = 0; i < blankHairLv_girl.Length; i++)
        {

            if (userLv < blankHairLv_girl[i])
            {
                blankHairTx_girl[i].text = "Lv." + blankHairLv_girl[i];
                blankHairImg_girl[i].gameObject.SetActive(true);
            }
            else
            {
                blankHairImg_girl[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < blankHairLv_boy.Length; i++)
        {

            if (userLv < blankHairLv_boy[i])
            {
                blankHairTx_boy[i].text = "Lv." + blankHairLv_boy[i];
                blankHairImg_boy[i].gameObject.SetActive(true);
            }
            else
            {
                blankHairImg_boy[i].gameObject.SetActive(false);
            }
        }
        

        for (int i = 0; i < hairScroll.Length; i++)
        {
            if(characterNum == i)
            {
                hairScroll[i].SetActive(true);
            }
            else
            {
                hairScroll[i].SetActive(false);
            }
        }

        scrollParentObj.SetActive(true);
    }

    public void ClickEyeMenu()
    {
        CloseScrolls();
        for (int i = 0; i < eyeScroll.Length; i++)
        {
            if(characterNum == i)
            {
                eyeScroll[i].SetActive(true);
            }
            else
            {
                eyeScroll[i].SetActive(false);
            }
        }

        // Only the girl gets the eye colour scroll; her eye scroll is placed at y = 25 and other
        // characters' at y = 0, keeping the current x.
        if(characterNum == 0)
        {
            eyeScroll[characterNum].transform.localPosition = new Vector2(eyeScroll[characterNum].transform.localPosition.x, 25f);
            eyeColorScroll.SetActive(true);
        }
        else
        {
            eyeScroll[characterNum].transform.localPosition = new Vector2(eyeScroll[characterNum].transform.localPosition.x, 0f);
            eyeColorScroll.SetActive(false);
        }

        scrollParentObj.SetActive(true);
    }

    public void ClickMouthMenu()
    {
        CloseScrolls();
        // Only the mouth scroll at index characterNum is left active.
        for (int i = 0; i < mouthScroll.Length; i++)
        {
            if(characterNum == i)
            {
                mouthScroll[i].SetActive(true);
            }
            else
            {
                mouthScroll[i].SetActive(false);
            }
        }

        scrollParentObj.SetActive(true);
    }

    public void ClickBackgoundMenu()
    {
        CloseScrolls();
        // Covers are refreshed before the scroll appears so they match the current level.
        DisplayBlankBackground();
        backgroundScroll.SetActive(true);
        scrollParentObj.SetActive(true);
    }

    /// <summary>
    /// Saves the choice for the current slot, then shows the sprite; num indexes backgroundSps
    /// directly, so it has to lie within that array.
    /// </summary>
    public void ClickBackground(int num)
    {
        SetBackground(slotNum, num);
        backgroundImg.sprite = backgroundSps[num];
    }
    
    /// <summary>
    /// Picks the visible pose buttons and the grid offset per character: girl shows all eight at x
    /// = 10, boy shows 0, 2, 3 and 6 at x = 90, types 2 and 3 show 0 and 3 at x = 120, any other
    /// type shows only 0 at (130, -25). These sets match the numbers ClickPose handles for each
    /// character.
    /// </summary>
    public void ClickAction()
    {
        CloseScrolls();
        DisplayBlankPose();
        if (characterNum == 0)
        {
            for (int i = 0; i < poseBts.Length; i++)
            {
                poseBts[i].gameObject.SetActive(true);
            }

            poseGrid.transform.localPosition = new Vector2(10f, 0f);
        }
        else if(characterNum == 1)
        {
            for (int i = 0; i < poseBts.Length; i++)
            {
                if (i == 0 || i == 2 || i == 3 || i == 6)
                {
                    poseBts[i].gameObject.SetActive(true);
                }
                else
                {
                    poseBts[i].gameObject.SetActive(false);
                }
            }
            poseGrid.transform.localPosition = new Vector2(90f, 0f);
        }
        else if (1 < characterNum && characterNum <= 3)
        {
            for (int i = 0; i < poseBts.Length; i++)
            {
                if(i == 0 || i == 3)
                {
                    poseBts[i].gameObject.SetActive(true);
                }
                else
                {
                    poseBts[i].gameObject.SetActive(false);
                }
            }
            poseGrid.transform.localPosition = new Vector2(120f, 0f);
        }
        else
        {
            poseBts[0].gameObject.SetActive(true);
            for (int i = 1; i < poseBts.Length; i++)
            {
                poseBts[i].gameObject.SetActive(false);
            }
            poseGrid.transform.localPosition = new Vector2(130f, -25f);
        }

        poseScroll.SetActive(true);
        scrollParentObj.SetActive(true);
    }

    /// <summary>
    /// num is the pose button index; each character reacts only to the numbers handled in its
    /// branch, and any other combination does nothing.
    /// </summary>
    public void ClickPose(int num)
    {
        if (characterNum == 0)
        {
            if (num == 0)
            {
                girlSetting.IdleAnimation();
            }
            else if (num == 1)
            {
                girlSetting.CryingAnimation();
            }
            else if (num == 2)
            {
                girlSetting.DanceAnimation();
            }
            else if (num == 3)
            {
                girlSetting.HurrayAnimation();
            }
            else if (num == 4)
            {
                girlSetting.MouthAnimation();
            }
            else if (num == 5)
            {
                girlSetting.RunAnimation();
            }
            else if (num == 6)
            {
                girlSetting.WaistAnimation();
            }
            else if (num == 7)
            {
                girlSetting.SleepAnimation();
            }
        }
        else if(characterNum == 1)
        {
            if (num == 0)
            {
                boySetting.IdleAnimation();
            }
            else if (num == 2)
            {
                boySetting.DanceAnimation();
            }
            else if (num == 3)
            {
                boySetting.HurrayAnimation();
            }
            else if (num == 6)
            {
                boySetting.WaistAnimation();
            }
        }
        else if(characterNum == 2)
        {
            if (num == 0)
            {
                fatGirlSetting.IdleAnimation();
            }
            else if (num == 3)
            {
                fatGirlSetting.HurrayAnimation();
            }
        }
        else if(characterNum == 3)
        {
            if (num == 0)
            {
                fatBoySetting.IdleAnimation();
            }
            else if (num == 3)
            {
                fatBoySetting.HurrayAnimation();
            }
        }
    }

    /// <summary>
    /// Hides the scroll parent and every option scroll; each menu opener calls this first, so only
    /// the scroll it turns on afterwards is left showing.
    /// </summary>
    private void CloseScrolls()
    {
        scrollParentObj.SetActive(false);
        for (int i = 0; i < eyeScroll.Length; i++)
        {
            eyeScroll[i].SetActive(false);
        }
        eyeColorScroll.SetActive(false);
        for (int i = 0; i < hairScroll.Length; i++)
        {
            hairScroll[i].SetActive(false);
        }

        for (int i = 0; i < mouthScroll.Length; i++)
        {
            mouthScroll[i].SetActive(false);
        }
        clothScroll.SetActive(false);
        poseScroll.SetActive(false);
        backgroundScroll.SetActive(false);
    }

    /// <summary>
    /// Same lock rule against the background levels: at level 12 the backgrounds needing 5 and 10
    /// are open and the rest show their level.
    /// </summary>
    public void DisplayBlankBackground()
    {
        userLv = clothManager.saveLoad.main.UserLv;

        for (int i = 0; i < backGroundBlankLv.Length; i++)
        {

            if (userLv < backGroundBlankLv[i])
            {
                backgroundBlankLvTx[i].text = "Lv." + backGroundBlankLv[i];
                backgroundBlankImg[i].gameObject.SetActive(true);
            }
            else
            {
                backgroundBlankImg[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// At level 20 the poses needing 9 and 18 are open, while 27 and above stay covered.
    /// </summary>
    private void DisplayBlankPose()
    {
        userLv = clothManager.saveLoad.main.UserLv;

        for (int i = 0; i < blankPoseLv.Length; i++)
        {

            if (userLv < blankPoseLv[i])
            {
                blankPoseTx[i].text = "Lv." + blankPoseLv[i];
                blankPoseImg[i].gameObject.SetActive(true);
            }
            else
            {
                blankPoseImg[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Creates one menu item per non-null clothItemInfo entry, copies its code, type and character
    /// onto the item, links the item back to this manager, displays it, and then derives its
    /// clothIndex.
    /// </summary>
    private void CreateClothMenu()
    {
        // Running 1-based counters, one per character and cloth type; each gives its next value as
        // clothIndex and then advances, so a boy's first three tops get 1, 2, 3 while his first
        // pants start again at 1.
        int boyTopCount = 1;
        int boyPantsCount = 1;
        int boyShoeCount = 1;
        int fatGirlTopCount = 1;
        int fatGirlPantsCount = 1;
        int fatBoyTopCount = 1;
        int fatBoyPantsCount = 1;
        GameObject obj;
        for (int i = 0; i < clothManager.clothItemInfo.Length; i++)
        {
            if (clothManager.clothItemInfo[i] != null)
            {
                obj = (GameObject)Instantiate(animationClothmenuPrefab, clothMenuGrid.transform);
                clothMenuList.Add(obj.GetComponent<AnimationClothMenuItem>());
                // The item just added is the last in the list.
                int index = clothMenuList.Count - 1;
                clothMenuList[index].animationManager = this;
                clothMenuList[index].clothCode = clothManager.clothItemInfo[i].clothCode;
                clothMenuList[index].clothType = clothManager.clothItemInfo[i].clothType;
                clothMenuList[index].characterNum = clothManager.clothItemInfo[i].animationCharacterNum;
                clothMenuList[index].stateNum = 0;
                clothMenuList[index].Display();

                // Girl items use clothCode + 1 when their position in clothItemInfo is below 77,
                // and clothCode itself otherwise; the position i counts skipped null entries too.
                if (clothMenuList[index].characterNum == 0)
                {
                    if (i < 77)
                    {
                        clothMenuList[index].clothIndex = clothMenuList[index].clothCode + 1;
                    }
                    else
                    {
                        clothMenuList[index].clothIndex = clothMenuList[index].clothCode;
                    }
                }
                else if (clothMenuList[index].characterNum == 1)
                {
                    if (clothMenuList[index].clothType == 0)
                    {
                        clothMenuList[index].clothIndex = boyTopCount;
                        boyTopCount += 1;
                    }
                    else if (clothMenuList[index].clothType == 1)
                    {
                        clothMenuList[index].clothIndex = boyPantsCount;
                        boyPantsCount += 1;
                    }
                    else if (clothMenuList[index].clothType == 2)
                    {
                        clothMenuList[index].clothIndex = boyShoeCount;
                        boyShoeCount += 1;
                    }
                }
                else if (clothMenuList[index].characterNum == 2)
                {
                    if (clothMenuList[index].clothType == 0)
                    {
                        clothMenuList[index].clothIndex = fatGirlTopCount;
                        fatGirlTopCount += 1;
                    }
                    else if (clothMenuList[index].clothType == 1)
                    {
                        clothMenuList[index].clothIndex = fatGirlPantsCount;
                        fatGirlPantsCount += 1;
                    }
                }
                else if (clothMenuList[index].characterNum == 3)
                {
                    if (clothMenuList[index].clothType == 0)
                    {
                        clothMenuList[index].clothIndex = fatBoyTopCount;
                        fatBoyTopCount += 1;
                    }
                    else if (clothMenuList[index].clothType == 1)
                    {
                        clothMenuList[index].clothIndex = fatBoyPantsCount;
                        fatBoyPantsCount += 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows only items of the current character with clothType 0; the pants and shoe menus below
    /// do the same for types 1 and 2.
    /// </summary>
    public void ClickTopMenu()
    {
        CloseScrolls();
        for (int i = 0; i < clothMenuList.Count; i++)
        {
            if(clothMenuList[i].characterNum == characterNum && clothMenuList[i].clothType == 0)
            {
                clothMenuList[i].gameObject.SetActive(true);
            }
            else
            {
                clothMenuList[i].gameObject.SetActive(false);
            }
        }

        clothScroll.SetActive(true);
        scrollParentObj.SetActive(true);
    }

    public void ClickPantsMenu()
    {
        CloseScrolls();
        for (int i = 0; i < clothMenuList.Count; i++)
        {
            if (clothMenuList[i].characterNum == characterNum && clothMenuList[i].clothType == 1)
            {
                clothMenuList[i].gameObject.SetActive(true);
            }
            else
            {
                clothMenuList[i].gameObject.SetActive(false);
            }
        }

        clothScroll.SetActive(true);
        scrollParentObj.SetActive(true);
    }

    public void ClickShoeMenu()
    {
        CloseScrolls();
        for (int i = 0; i < clothMenuList.Count; i++)
        {
            if (clothMenuList[i].characterNum == characterNum && clothMenuList[i].clothType == 2)
            {
                clothMenuList[i].gameObject.SetActive(true);
            }
            else
            {
                clothMenuList[i].gameObject.SetActive(false);
            }
        }

        clothScroll.SetActive(true);
        scrollParentObj.SetActive(true);
    }

    /// <summary>
    /// Saves the type, resets the slot's saved look when switching to a different character in 0 to
    /// 3, then shows the matching Spine object and refreshes the menu buttons and the look.
    /// </summary>
    public void ClickCharacter(int num)
    {
        Debug.Log("clickCharacter");
        CloseScrolls();
       
        SetCharacterType(slotNum, num);

        int[] tempCharacterDisplayInfo = new int[7];

        //0=girl, 1=boy, 2=fatGirl, 3=fatBoy
        if (num < 4)
        {
            // Re-selecting the current character (including from Load) keeps the values in
            // characterDisplayInfo, which the Set methods and a switch of character keep current.
            if(characterNum == num)
            {
                for (int i = 0; i < tempCharacterDisplayInfo.Length; i++)
                {
                    tempCharacterDisplayInfo[i] = characterDisplayInfo[i];
                }
            }
            else
            {
                // A switch writes defaults for the slot: hair 15 and eye 10 for the girl, 0 for
                // every other value; the mouth and background keys are left as they were.
                for (int i = 0; i < tempCharacterDisplayInfo.Length; i++)
                {
                    if (num == 0)
                    {
                        ObscuredPrefs.SetInt("AniCharacterHair" + slotNum, 15);
                    }
                    else
                    {
                        ObscuredPrefs.SetInt("AniCharacterHair" + slotNum, 0);
                    }
                    ObscuredPrefs.SetInt("AniCharacterHairColor" + slotNum, 0);
                    if (num == 0)
                    {
                        ObscuredPrefs.SetInt("AniCharacterEye" + slotNum, 10);
                    }
                    else
                    {
                        ObscuredPrefs.SetInt("AniCharacterEye" + slotNum, 0);
                    }
                    ObscuredPrefs.SetInt("AniCharacterEyeColor" + slotNum, 0);
                    ObscuredPrefs.SetInt("AniCharacterTop" + slotNum, 0);
                    ObscuredPrefs.SetInt("AniCharacterPants" + slotNum, 0);
                    ObscuredPrefs.SetInt("AniCharacterShoes" + slotNum, 0);
                    tempCharacterDisplayInfo[i] = 0;
                }
                // The new array mirrors those defaults and then becomes characterDisplayInfo
                // itself rather than a copy, so later Set calls write into the same array.
                if(num == 0)
                {
                    tempCharacterDisplayInfo[0] = 15;
                    tempCharacterDisplayInfo[2] = 10;
                }
                characterDisplayInfo = tempCharacterDisplayInfo;
            }
        }

        // Assigned only after the comparison above, which needs the previous type to tell a
        // re-select from a switch. For num 4 or more, characterDisplayInfo is left as it was and
        // an all-zero array goes to DisplayCharacter.
        characterNum = num;
        // For num within the array, exactly one Spine object stays active; a num beyond it hides
        // them all.
        for (int i = 0; i < characterSpineObj.Length; i++)
        {
            if (characterNum == i)
            {
                characterSpineObj[i].gameObject.SetActive(true);
            }
            else
            {
                characterSpineObj[i].gameObject.SetActive(false);
            }
        }

        DisplayMenu();
        DisplayCharacter(tempCharacterDisplayInfo);

    }

    /// <summary>
    /// Pushes characterInfo into the current character's settings: the girl takes all seven values
    /// and then Apply, the boy takes all but eye colour at index 3, and the two fat characters take
    /// only top and pants at 4 and 5. Types above 3 change nothing beyond the log output.
    /// </summary>
    private void DisplayCharacter(int[] characterInfo)
    {
        Debug.Log("characterNum = " + characterNum);
        for (int i = 0; i < characterInfo.Length; i++)
        {
            Debug.Log(characterInfo[i]);
        }
        if (characterNum == 0)
        {
            girlSetting.SelectHair(characterInfo[0]);
            girlSetting.SelectHairColor(characterInfo[1]);

            girlSetting.SelectEyes(characterInfo[2]);
            girlSetting.SelectEyesColor(characterInfo[3]);

            girlSetting.SelectClothes_Top(characterInfo[4], false);
            girlSetting.SelectClothes_Pants(characterInfo[5], false);
            girlSetting.SelectClothes_Shoes(characterInfo[6], false);
            girlSetting.Apply();
        }
        else if (characterNum == 1)
        {
            boySetting.SelectHair(characterInfo[0]);
            boySetting.SelectHairColor(characterInfo[1]);

            boySetting.SelectEyes(characterInfo[2]);

            boySetting.SelectClothes_Top(characterInfo[4]);
            boySetting.SelectClothes_Pants(characterInfo[5]);
            boySetting.SelectClothes_Shoes(characterInfo[6]);
        }
        else if (characterNum == 2)
        {
            fatGirlSetting.SelectClothes_Top(characterInfo[4]);
            fatGirlSetting.SelectClothes_Pants(characterInfo[5]);
        }
        else if(characterNum == 3)
        {
            fatBoySetting.SelectClothes_Top(characterInfo[4]);
            fatBoySetting.SelectClothes_Pants(characterInfo[5]);
        }
    }

    /// <summary>
    /// Each option Click method saves through its Set method first and then applies the value to
    /// the shown character; girl changes are followed by Apply, boy changes have no such call, and
    /// other characters only get the value saved.
    /// </summary>
    public void ClickHair(int num)
    {
        SetHair(slotNum, num);
        //0 = girl, 1 = boy
        if (characterNum == 0)
        {
            girlSetting.SelectHair(num);
            girlSetting.Apply();
        }
        else if(characterNum == 1)
        {
            boySetting.SelectHair(num);
        }
    }

    public void ClickHairColor(int num)
    {
        SetHairColor(slotNum, num);
        if (characterNum == 0)
        {
            girlSetting.SelectHairColor(num);
            girlSetting.Apply();
        }
        else if(characterNum == 1)
        {
            boySetting.SelectHairColor(num);
        }
    }

    public void ClickEye(int num)
    {
        SetEye(slotNum, num);
        if (characterNum == 0)
        {
            girlSetting.SelectEyes(num);
            girlSetting.Apply();
        }
        else if(characterNum == 1)
        {
            boySetting.SelectEyes(num);
        }
    }

    /// <summary>
    /// Only the girl applies eye colour; for any other character the value is saved but not shown.
    /// </summary>
    public void ClickEyeColor(int num)
    {
        SetEyeColor(slotNum, num);
        if (characterNum == 0)
        {
            girlSetting.SelectEyesColor(num);
            girlSetting.Apply();
        }
    }
    public void ClickMouth(int num)
    {
        // The fat characters only store the mouth choice.
        SetMouth(slotNum, num);
        if (characterNum == 0)
        {
            girlSetting.SelectMouth(num);
            girlSetting.Apply();
        }
        else if(characterNum == 1)
        {
            boySetting.SelectMouth(num);
        }
    }

    /// <summary>
    /// Reads the slot, its character type and its look. Missing keys fall back to the same defaults
    /// ClickCharacter writes: hair 15 and eye 10 for the girl, otherwise 0.
    /// </summary>
    public void Load()
    {
        slotNum = ObscuredPrefs.GetInt("AniSlotNum", 0);
        characterNum = ObscuredPrefs.GetInt("AniCharacterType" + slotNum, 0);
        if (characterNum == 0)
        {
            characterDisplayInfo[0] = ObscuredPrefs.GetInt("AniCharacterHair" + slotNum, 15);
        }
        else
        {
            characterDisplayInfo[0] = ObscuredPrefs.GetInt("AniCharacterHair" + slotNum, 0);
        }
        characterDisplayInfo[1] = ObscuredPrefs.GetInt("AniCharacterHairColor" + slotNum, 0);
        if (characterNum == 0)
        {
            characterDisplayInfo[2] = ObscuredPrefs.GetInt("AniCharacterEye" + slotNum, 10);
        }
        else
        {
            characterDisplayInfo[2] = ObscuredPrefs.GetInt("AniCharacterEye" + slotNum, 0);
        }
        characterDisplayInfo[3] = ObscuredPrefs.GetInt("AniCharacterEyeColor" + slotNum, 0);
        characterDisplayInfo[4] = ObscuredPrefs.GetInt("AniCharacterTop" + slotNum, 0);
        characterDisplayInfo[5] = ObscuredPrefs.GetInt("AniCharacterPants" + slotNum, 0);
        characterDisplayInfo[6] = ObscuredPrefs.GetInt("AniCharacterShoes" + slotNum, 0);

        // characterNum already equals the loaded type, so ClickCharacter takes its re-select
        // branch and shows the values just read, writing the type back. ClickMouth and
        // ClickBackground then apply the stored mouth and background and save them again.
        ClickCharacter(characterNum);
        ClickMouth(ObscuredPrefs.GetInt("AniCharacterMouth" + slotNum, 0));
        ClickBackground(ObscuredPrefs.GetInt("AniBackground" + slotNum, 0));
        
    }

    /// <summary>
    /// Each Set method writes one key made of a fixed prefix plus the slot number, so each slot
    /// keeps its own values, and keeps characterDisplayInfo in step with the shown look.
    /// </summary>
    public void SetCharacterType(int _slotNum, int _code)
    {
        ObscuredPrefs.SetInt("AniCharacterType" + _slotNum, _code);
    }

    public void SetHair(int _slotNum, int _code)
    {
        ObscuredPrefs.SetInt("AniCharacterHair" + _slotNum, _code);
        characterDisplayInfo[0] = _code;
    }
    public void SetHairColor(int _slotNum, int _code)
    {
        ObscuredPrefs.SetInt("AniCharacterHairColor" + _slotNum, _code);
        characterDisplayInfo[1] = _code;
    }
    public void SetEye(int _slotNum, int _code)
    {
        ObscuredPrefs.SetInt("AniCharacterEye" + _slotNum, _code);
        characterDisplayInfo[2] = _code;
    }
    public void SetEyeColor(int _slotNum, int _code)
    {
        ObscuredPrefs.SetInt("AniCharacterEyeColor" + _slotNum, _code);
        characterDisplayInfo[3] = _code;
    }
    /// <summary>
    /// The mouth is kept only in prefs because characterDisplayInfo has no mouth slot; Load
    /// restores it through ClickMouth.
    /// </summary>
    public void SetMouth(int _slotNum, int _code)
    {
        ObscuredPrefs.SetInt("AniCharacterMouth" + _slotNum, _code);
    }

    public void SetTop(int _slotNum, int _code)
    {
        ObscuredPrefs.SetInt("AniCharacterTop" + _slotNum, _code);
        characterDisplayInfo[4] = _code;
    }

    public void SetPants(int _slotNum, int _code)
    {
        ObscuredPrefs.SetInt("AniCharacterPants" + _slotNum, _code);
        characterDisplayInfo[5] = _code;
    }

    public void SetShoes(int _slotNum, int _code)
    {
        ObscuredPrefs.SetInt("AniCharacterShoes" + _slotNum, _code);
        characterDisplayInfo[6] = _code;
    }

    public void SetBackground(int _slotNum, int _num)
    {
        ObscuredPrefs.SetInt("AniBackground" + _slotNum, _num);
    }
}
