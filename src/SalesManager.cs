/*
 * Runs a shop scene where pooled customers walk in, queue at a counter and pay gold when served,
 * and where interior pieces are bought and upgraded. Ini fills the effect tables and hides the
 * pool. Setting then shows the bought interiors, refreshes the upgrade menu and starts the endless
 * SalesSystem coroutine, which draws customers from salesCustomList. Customers passed to
 * AddWaitCustomList move into waitingCustomList, and SellCloth takes the front one, pays gold and
 * returns it to the pool. A separate Sales coroutine animates an assigned sales character with
 * speech bubbles while isSales holds, and interior levels, placed cloth codes and the waiting
 * queue are saved under ObscuredPrefs keys that LoadData reads back.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity.Examples;

public class SalesManager : MonoBehaviour
{
    [Header("scripts")]
    public SaveLoad saveLoad;
    public MaterialManager materialManager;
    public CharacterManager characterManager;
    public ClothManager clothManager;

    [Header("interiorObjs & Sales")]
    public GameObject interiorParentsObj;
    /// <summary>
    /// Index 0 is the counter, 1 the door and 2 onward the tables; the cost, effect and menu arrays
    /// below share this indexing.
    /// </summary>
    public InteriorObj[] interiorObj = new InteriorObj[6];
    /// <summary>
    /// Pool of customers not in the queue; each SalesCustom's num is kept equal to its index here,
    /// and AddWaitCustomList and SellCloth move entries between this list and waitingCustomList.
    /// </summary>
    public List<SalesCustom> salesCustomList = new List<SalesCustom>();
    public Text[] salesExpTx = new Text[6];

    [Header("obj")]
    public Toggle saleMenuToggle;
    public GameObject interiorButtonsObj;

    [Header("SalesCharacterImg")]
    public CharacterSetting salesCharacterImgs;
    public SpriteRenderer salesCharacterBubbleSp;
    public TextMesh salesCharacterTx;
    public SpriteRenderer buffSp;
    public GameObject rankObjs;
    /// <summary>
    /// Pooled character assigned to sales, null when none is assigned; DisplayTutorialArrow_Sales
    /// checks this, and Sales clears it when it returns the character to the pool.
    /// </summary>
    public CharacterPoolingItem characterItem;

    [Header("waiting")]
    public List<SalesCustom> waitingCustomList = new List<SalesCustom>();

    [Header("interiorMenus")]
    double[] buyTableCost = { 0, 160000, 640000, 2500000 };
    /// <summary>
    /// Per-interior base price, multiplied by a rate from the tables below to give the gold cost of
    /// the next level.
    /// </summary>
    double[] baseCost = { 10000, 10000, 10000, 20000, 40000, 80000 };

    /// <summary>
    /// Gold cost multipliers for the door and tables, indexed by current level; a door at level 1
    /// costs 10000 * 0.33 = 3300.
    /// </summary>
    float[] doorTableUpgradeRate =
    {
        0, 0.33f, 0.51f, 0.76f, 1.16f, 1.75f, 2.64f, 4.295f, 5.95f, 8.84f,
        13.14f, 19.54f, 31.355f, 43.17f, 64.18f, 95.41f, 141.83f, 227.635f, 313.44f, 465.96f, 692.7f, 1029.75f,
        1652.725f, 2275.7f, 3383.04f
    };
    /// <summary>
    /// Counter version, each entry about half the door and table one; a counter at level 1 costs
    /// 10000 * 0.17 = 1700.
    /// </summary>
    float[] counterUpgradeRate =
    {
        0, 0.17f, 0.25f, 0.38f, 0.58f, 0.87f, 1.32f, 2.145f, 2.97f, 4.42f,
        6.57f, 9.77f, 15.68f, 21.59f, 32.09f, 47.7f, 70.92f, 113.82f, 156.72f, 232.98f, 346.35f, 514.88f,
        826.365f, 1137.85f, 1691.52f
    };
    /// <summary>
    /// Bonus per level, filled by InteriorEffect. It has 26 entries, so levels 0 to 25 and the lv +
    /// 1 lookup that InteriorText makes at level 24 stay in range. Every entry is zero until
    /// InteriorEffect runs.
    /// </summary>
    float[] doorTableEffect = new float[26];
    float[] counterEffect = new float[26];

    /// <summary>
    /// Gem prices of the four gem-paid steps at levels 8, 13, 18 and 23, indexed by (lv - 8) / 5.
    /// </summary>
    int[] diaCost = { 50, 100, 300, 500 };
    /// <summary>
    /// Cached gold cost of each interior's next step, recomputed by InteriorCost.
    /// </summary>
    double[] interiorCostArr = new double[6];
    public Image[] upgradeInteriorIconImg = new Image[6];
    public Image[] costImg = new Image[6];
    public Button[] upgradeInteriorBt = new Button[6];
    public Text[] upgradeInteriorLvTx = new Text[6];
    public Text[] upgradeInteriorCostTx = new Text[6];
    public Text[] upgradeInteriorExplainTx = new Text[6];

    public Sprite[] tableSp = new Sprite[5];
    public Sprite[] doorSp = new Sprite[5];
    public Sprite[] counterSp = new Sprite[5];
    public Sprite[] costSp = new Sprite[2];

    public GameObject[] rankObj = new GameObject[3];

    /// <summary>
    /// Replaced by the array CharacterDisplayInfo returns and indexed with the characterDisplay
    /// enum values.
    /// </summary>
    int[] characterDisplayInfo = new int[7];
    string[] salesCharacterWordsArr = { "신상품이\n들어왔어요!", "예쁜 옷들이\n많이 있어요.\n보고 가세요~!", "시즌 상품\n세일하고 있어요~!", "안녕하세요~!\n어떤 스타일의\n옷을 찾으시나요?" };
    [Header("waitingCustomWord")]
    string[] waitingCustomWordArr = { "계산해주세요", "계산 부탁드려요"};

    /// <summary>
    /// Read by the Sales loop on each pass; setting it false lets the loop finish its current pass
    /// and run its cleanup, unlike StopSales.
    /// </summary>
    bool isSales;
    /// <summary>
    /// Handle of the running Sales coroutine, null when none runs; StartSales uses it to keep a
    /// single instance.
    /// </summary>
    IEnumerator ss;
    IEnumerator salesSystem;

    [Header("tutorialArrow")]
    public Image[] tutorialArrow = new Image[3];
    /// <summary>
    /// Shows arrow 1 only while no sales character is assigned, the user level is below 15 and at
    /// least one bought table (index 2 or more) holds a cloth; passing false just hides it.
    /// </summary>
    public void DisplayTutorialArrow_Sales(bool bDisplay)
    {
        tutorialArrow[1].gameObject.SetActive(false);
        if(bDisplay && characterItem==null && saveLoad.main.UserLv<15)
        {
            for (int i = 2; i < interiorObj.Length; i++)
            {
                if(interiorObj[i].lv>0 && interiorObj[i].clothCode>-1)
                {
                    tutorialArrow[1].gameObject.SetActive(true);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Shows arrow 0 below user level 15 when any inventory slot holds a cloth whose stateNum is
    /// -1.
    /// </summary>
    public void DisplayTutorialArrow_Closet()
    {
        tutorialArrow[0].gameObject.SetActive(false);
        int count = 0;
        if (saveLoad.main.UserLv < 15)
        {
            for (int i = 0; i < clothManager.inventoryClothItemArr.Length; i++)
            {
                if (clothManager.inventoryClothItemArr[i].clothCode > -1
                        && clothManager.inventoryClothItemArr[i].stateNum == -1)
                {
                    tutorialArrow[0].gameObject.SetActive(true);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Shows arrow 2 below user level 15 when a customer is queued and the counter's workTime has
    /// run out.
    /// </summary>
    public void DisplayTutorialArrow_Calculation()
    {
        tutorialArrow[2].gameObject.SetActive(false);
        if(saveLoad.main.UserLv<15 && waitingCustomList.Count>0 && interiorObj[0].workTime <= 0)
        {
            tutorialArrow[2].gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Must run before anything reads doorTableEffect or counterEffect, because InteriorEffect
    /// fills them here. It also numbers the pool by index and hides the sales character, its
    /// bubble, buff and rank.
    /// </summary>
    public void Ini()
    {
        for (int i = 0; i < salesCustomList.Count; i++)
        {
            salesCustomList[i].num = i;
            salesCustomList[i].gameObject.SetActive(false);
        }
        // Gives the speech text a fixed sorting order of 20 so it renders over sprites with lower
        // orders.
        salesCharacterTx.GetComponent<MeshRenderer>().sortingOrder = 20;

        salesCharacterImgs.SelectClothes_Top(0, false);
        salesCharacterImgs.SelectClothes_Pants(0, false);
        salesCharacterImgs.SelectClothes_Shoes(0, false);

        salesCharacterImgs.gameObject.SetActive(false);
        salesCharacterBubbleSp.gameObject.SetActive(false);

        InteriorEffect();
        DisplayCharacterBuffAndRank(false);
    }
    /// <summary>
    /// Refreshes the upgrade menu and shows the bought interiors before starting the customer
    /// spawner; StartSalesSystem ignores a second start, so repeated calls don't double spawning.
    /// Interior index 1, the door, is left out of the Ini and Display calls.
    /// </summary>
    public void Setting()
    {
        InteriorBt_Interactable();
        DisplayInteriorObj();
        StartSalesSystem();

        for (int i = 0; i < interiorObj.Length; i++)
        {
            if (i != 1)
            {
                interiorObj[i].Ini();
                interiorObj[i].Display();
            }
        }
        // Shows customers already in the queue, such as those LoadData restores.
        for (int i = 0; i < waitingCustomList.Count; i++)
        {
            waitingCustomList[i].Display();
            waitingCustomList[i].gameObject.SetActive(true);
        }
    }
    public void OpenSaleManagerPopup()
    {
        saveLoad.CloseAllPopup();
    }
    public void DisplayInteriorObjs()
    {
        // Shows or hides the interior by moving its parent on screen or off it to x = -10, so the
        // objects stay active while hidden.
        interiorParentsObj.transform.position = new Vector2(0, 0);
    }
    public void CloseSaleManagerPopup()
    {
        interiorParentsObj.transform.position = new Vector2(-10,0);
    }

    /// <summary>
    /// Grants the character the exp that CharacterExp_SellCloth computes, then shows a popup over
    /// that interior.
    /// </summary>
    public void DisplaySalesExpTx(int interiorObjNum, int characterCode, int clothCode)
    {
        double exp = characterManager.CharacterExp_SellCloth(characterCode, clothCode);
        Debug.Log(characterCode + " selllothExp  = " + exp);
        characterManager.GetCharacterExp(characterCode, exp);
        salesExpTx[interiorObjNum].text = "exp +" +
            saveLoad.calculator.ChangeNumber(clothManager.clothItemInfo[clothCode].characterSalesExp);
        // Turning the text off and on again re-runs its OnEnable behaviour, such as an animation,
        // even if it was already showing.
        salesExpTx[interiorObjNum].gameObject.SetActive(false);
        salesExpTx[interiorObjNum].gameObject.SetActive(true);
    }
    /// <summary>
    /// Returns the sale chance for table num as 10 / salesWorkload, scaled by 1 plus the sales
    /// character's bonus plus the table's level bonus. With workload 20, a table at level 8 (bonus
    /// 0.25) and no character, this gives 0.5 * 1.25 = 0.625. A table with no cloth (code -1)
    /// returns 0.
    /// </summary>
    public float SuccessSalesRate(int num)
    {
        int clothCode = interiorObj[num].clothCode;
        float clothSuccessRate = 0.0f;
        if (clothCode > -1)
        {
            float characterEffect = 0.0f;
            if (characterItem != null)
            {
                characterEffect = characterManager.CharacterEffect_Sales(characterItem.characterCode);
            }
            Debug.Log(" effect = " + characterEffect);
            clothSuccessRate = (float)(10.0f / clothManager.clothItemInfo[clothCode].salesWorkload)
                * (1 + characterEffect + doorTableEffect[interiorObj[num].lv]);
            Debug.Log(clothManager.clothItemInfo[clothCode].salesWorkload + "   " + (1 + doorTableEffect[interiorObj[num].lv]));
        }
        else
            clothSuccessRate = 0;
        return clothSuccessRate;
    }
    /// <summary>
    /// Requires characterItem to be set; dresses the sales character in the assigned character's
    /// look, then shows its buff and rank.
    /// </summary>
    void DisplaySalesCharacter()
    {
        characterDisplayInfo = characterManager.CharacterDisplayInfo(characterItem.characterCode);
        salesCharacterImgs.SelectEyes(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Eyes]);
        salesCharacterImgs.SelectEyesColor(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Eyes_Color]);
        salesCharacterImgs.SelectHair(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Hair]);
        salesCharacterImgs.SelectHairColor(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Hair_Color]);
        salesCharacterImgs.SelectClothes_Top(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Cloth_Top], false);
        salesCharacterImgs.SelectClothes_Pants(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Cloth_Pants], false);
        salesCharacterImgs.SelectClothes_Shoes(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Cloth_Shoes], false);
        salesCharacterImgs.Apply();
        salesCharacterImgs.gameObject.SetActive(true);

        DisplayCharacterBuffAndRank(true);
    }
    /// <summary>
    /// When active, requires characterItem. It shows the character's effect sprite and turns on
    /// only the rank object at index rank - 1, so rank 1 lights rankObj[0] and a rank outside 1 to
    /// 3 lights none.
    /// </summary>
    void DisplayCharacterBuffAndRank(bool active)
    {
        if (active)
        {
            buffSp.sprite = characterManager.characterEffectSp[characterManager.characterInfo[characterItem.characterCode].effectCode];
            buffSp.gameObject.SetActive(true);

            for (int i = 0; i < rankObj.Length; i++)
            {
                if (characterManager.characterInfo[characterItem.characterCode].rank-1 == i)
                {
                    rankObj[i].SetActive(true);
                }
                else
                {
                    rankObj[i].SetActive(false);
                }
            }
            rankObjs.SetActive(true);
        }
        else
        {
            buffSp.gameObject.SetActive(false);
            rankObjs.SetActive(false);
        }
    }
    /// <summary>
    /// Does nothing if a Sales coroutine already runs.
    /// </summary>
    public void StartSales()
    {
        if (ss == null)
        {
            // The same check on allocationCharacterNumArr[10] decides, at the end of Sales,
            // whether the character goes back to the pool.
            if (characterManager.allocationCharacterNumArr[10] == -1)
                materialManager.PopWatingItem(1, -1);

            DisplayTutorialArrow_Sales(false);
            isSales = true;
            ss = Sales();
            StartCoroutine(ss);
        }
    }
    /// <summary>
    /// Stops the coroutine at once, so the cleanup in Sales never runs. This method sets the
    /// character state to -1 and hides the visuals itself, but characterItem stays assigned.
    /// </summary>
    public void StopSales()
    {
        if (ss != null)
        {
            characterManager.UpdateCharacterState(characterItem.characterCode, -1);
            salesCharacterBubbleSp.gameObject.SetActive(false);
            salesCharacterImgs.gameObject.SetActive(false);

            isSales = false;
            StopCoroutine(ss);
            ss = null;
        }
    }
    public void SetIsSales(bool result)
    {
        isSales = result;
    }
    /// <summary>
    /// Shows the character, sets its state to 0, then loops while isSales: a hidden gap of 0 to 4
    /// seconds, a random line from salesCharacterWordsArr, and a bubble kept for 3 to 7 seconds.
    /// Once isSales is false and one more second has passed, the character is pooled and cleared if
    /// slot 10 of allocationCharacterNumArr is -1, or set to state 1 otherwise.
    /// </summary>
    IEnumerator Sales()
    {
        DisplaySalesCharacter();
        characterManager.UpdateCharacterState(characterItem.characterCode, 0);

        while (isSales)
        {
            yield return new WaitForSeconds(WaitRandomTime());
            salesCharacterTx.text = salesCharacterWordsArr[RandomNumber_OneToFour()];
            salesCharacterBubbleSp.gameObject.SetActive(true);

            yield return new WaitForSeconds(WaitRandomTime() + 3);//3초후 다른멘트
            salesCharacterBubbleSp.gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(1.0f);    
        Debug.Log("end+-=-=-=111");
        if (characterManager.allocationCharacterNumArr[10] == -1)
        {
            Debug.Log("end+-=-=-=22222");
            characterManager.UpdateCharacterState(characterItem.characterCode, -1);
            materialManager.PushWaitingPooling(characterItem);
            DisplayCharacterBuffAndRank(false);
            characterItem = null;
        }
        else
        {
            characterManager.UpdateCharacterState(characterItem.characterCode, 1);
        }
        salesCharacterImgs.gameObject.SetActive(false);
        salesCharacterBubbleSp.gameObject.SetActive(false);
        // Cleared so a later StartSales can begin a new run.
        ss = null;
        DisplayTutorialArrow_Sales(true);
    }
    /// <summary>
    /// Restarts sales after four seconds; StartSales ignores the call if a run is still going.
    /// </summary>
    public void WaitFewSec()
    {
        StartCoroutine(WaitSec());
    }
    IEnumerator WaitSec()
    {
        yield return new WaitForSeconds(4);
        StartSales();
    }

    /// <summary>
    /// The null check on salesSystem keeps a single spawner running.
    /// </summary>
    void StartSalesSystem()
    {
        Debug.Log("startSales" + doorTableEffect[interiorObj[1].lv] + "       " + interiorObj[1].lv);
        if (salesSystem == null)
        {
            salesSystem = SalesSystem();
            StartCoroutine(salesSystem);
        }
    }
    void StopSalesSystem()
    {
        if (salesSystem != null)
        {
            StopCoroutine(salesSystem);
            salesSystem = null;
        }
    }
    /// <summary>
    /// Endless spawner that runs until StopSalesSystem. It waits a door-dependent time, shows the
    /// next idle pooled customer, waits 0 to 4 seconds and sets the customer moving.
    /// </summary>
    IEnumerator SalesSystem()
    {
        float waitTime = 0.0f;
        int num = 0;
        while (true)
        {
            //손님 등장
            waitTime = DisplayCharacterTime();
            yield return new WaitForSeconds(waitTime);
            // The index wraps when it reaches Count - 1, so the last pooled customer is never
            // shown by this loop. It is checked after the wait, as salesCustomList shrinks and
            // grows while customers move to and from the waiting queue.
            if (num >= salesCustomList.Count - 1)
                num = 0;
            SalesCustom custom = salesCustomList[num];
            // A customer still out on the floor walks on; its turn passes.
            if (custom.gameObject.activeSelf)
            {
                num++;
                continue;
            }
            custom.Display();
            custom.gameObject.SetActive(true);
            //잠시 대기
            yield return new WaitForSeconds(WaitRandomTime());
            //손님 정면을 바라보면서 이동
            custom.StartMove();

            num++;
        }   
    }

    /// <summary>
    /// Draws the spawn gap between 5 and 15 seconds, each bound divided by 1 plus the door bonus; a
    /// door at level 8 (bonus 0.25) gives 4 to 12 seconds.
    /// </summary>
    float DisplayCharacterTime()
    {
        float minTime = 5 / (1 + (doorTableEffect[interiorObj[1].lv]));
        float maxTime = 15 / (1 + (doorTableEffect[interiorObj[1].lv]));

        Debug.Log(minTime + "  ~   " + maxTime + "  //  " + (doorTableEffect[interiorObj[1].lv]));
        return Random.Range(minTime, maxTime);
    }
    /// <summary>
    /// The float Random.Range includes both ends, so this gives 0 to 4 seconds.
    /// </summary>
    public float WaitRandomTime()
    {
        return Random.Range(0, 4.0f);
    }
    /// <summary>
    /// The integer Random.Range excludes its upper bound, so this returns 0 to 3, an index into the
    /// four speech lines.
    /// </summary>
    public int RandomNumber_OneToFour()
    {
        int num = Random.Range(0, 4);
        Debug.Log("num = " + num);
        return num;
    }
    string WaitingCustomWord()
    {
        // Returns index 0 or 1, as the upper bound is excluded.
        int num = Random.Range(0, 2);
        return waitingCustomWordArr[num];
    }
    /// <summary>
    /// Queue slot num gets bubble order 9 + 2 * num and text order one higher, so later slots draw
    /// above earlier ones; slot 2 gets 13 and 14.
    /// </summary>
    void DisplayWaitingCustomWordTx(int num)
    {
        waitingCustomList[num].wordBubbleSp.sortingOrder = 9+ (num * 2);
        waitingCustomList[num].wordTx.GetComponent<MeshRenderer>().sortingOrder = 9 + (num * 2) + 1;
        waitingCustomList[num].wordTx.text = WaitingCustomWord();
        waitingCustomList[num].wordBubbleSp.gameObject.SetActive(true);
    }
    /// <summary>
    /// Moves a customer from the pool to the back of the queue, places it and shows its bubble,
    /// then renumbers both lists so each num matches its new index. With five already queued, the
    /// customer is dropped: its cloth code is cleared and it is hidden, but it stays in the pool
    /// for reuse.
    /// </summary>
    public void AddWaitCustomList(SalesCustom custom)
    {
        if (waitingCustomList.Count < 5)
        {
            waitingCustomList.Add(custom);
            salesCustomList.Remove(custom);
            WaitingCustomPosition(waitingCustomList.Count-1);
            DisplayWaitingCustomWordTx(waitingCustomList.Count - 1);

            for (int i = 0; i < waitingCustomList.Count; i++)
            {
                waitingCustomList[i].num = i;
            }
            for (int i = 0; i < salesCustomList.Count; i++)
            {
                salesCustomList[i].num = i;
            }
        }
        else
        {
            custom.clothCode = -1;
            custom.gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Slot 0, the front, sits at x = 1 and each later slot 0.5 further left, down to x = -1 for
    /// slot 4; the queue cap keeps num within posX.
    /// </summary>
    void WaitingCustomPosition(int num)
    {
        float[] posX = { 1, 0.5f, 0, -0.5f, -1 };
        float posY = 0.7f;
        waitingCustomList[num].transform.localPosition = new Vector2(posX[num], posY);
    }
    /// <summary>
    /// Serves the front customer: pays gold, returns the customer to the pool, shifts the rest
    /// forward and rewrites the saved queue. Does nothing when the queue is empty.
    /// </summary>
    public void SellCloth()
    {
        if (waitingCustomList.Count > 0)
        {
            int clothCode = waitingCustomList[0].clothCode;
            double value = clothManager.clothItemInfo[clothCode].salesCost;
            // The payout is the cloth's salesCost scaled by the counter character's calculate
            // bonus plus the counter's level bonus. This requires interiorObj[0].characterItem to
            // be set.
            double result = value * (1 + characterManager.CharacterEffect_Calculate(interiorObj[0].characterItem.characterCode)
                + counterEffect[interiorObj[0].lv]);
            GameManager.gameManager.GetGold(result);

            // Resets the sorting orders to the slot-0 values of DisplayWaitingCustomWordTx before
            // the customer is pooled.
            waitingCustomList[0].wordBubbleSp.sortingOrder = 9;
            waitingCustomList[0].wordTx.GetComponent<MeshRenderer>().sortingOrder = 10;
            waitingCustomList[0].wordBubbleSp.gameObject.SetActive(false);

            waitingCustomList[0].gameObject.SetActive(false); 
            // Parks the customer at the entry point with no cloth, ready for SalesSystem to reuse.
            waitingCustomList[0].transform.localPosition = new Vector3(-2.6f, 1.3f, 0);
            waitingCustomList[0].clothCode = -1;
            salesCustomList.Add(waitingCustomList[0]);

            waitingCustomList.RemoveAt(0);
            for (int i = 0; i < waitingCustomList.Count; i++)
            {
                WaitingCustomPosition(i);
            }

            // Rewrites all five save slots, so slots past the new queue length are cleared to -1
            // rather than left stale.
            for (int i = 0; i < 5; i++)
            {
                if (i < waitingCustomList.Count)
                {
                    SetWaitingCustom(i, waitingCustomList[i].clothCode);
                }
                else
                {
                    SetWaitingCustom(i, -1);
                }
            }

            clothManager.PopSalesClothQueue();
            DisplayTutorialArrow_Closet();
            DisplayTutorialArrow_Sales(true);
        }
    }
    /// <summary>
    /// Fills the level bonuses: 0 at levels 0 and 1, then +0.02 per level, with jumps to 0.25,
    /// 0.56, 0.77 and 0.98 at the gem-paid levels 8, 13, 18 and 23. So level 7 gives 0.12, level 9
    /// gives 0.27 and level 25 gives 1.02. The counter gets half of each, so a counter at level 8
    /// gives 0.125.
    /// </summary>
    void InteriorEffect()
    {
        doorTableEffect[0] = 0;
        doorTableEffect[1] = 0;
        for (int i = 2; i < doorTableEffect.Length; i++)
        {
            if (i == 8)
            {
                doorTableEffect[i] = 0.25f;
            }
            else if (i == 13)
            {
                doorTableEffect[i] = 0.56f;
            }
            else if (i == 18)
            {
                doorTableEffect[i] = 0.77f;
            }
            else if(i==23)
            {
                doorTableEffect[i] = 0.98f;
            }
            else
            {
                doorTableEffect[i] = doorTableEffect[i - 1] + 0.02f;
            }
        }
        for (int i = 0; i < counterEffect.Length; i++)
        {
            counterEffect[i] = doorTableEffect[i] * 0.5f;
        }
    }
    /// <summary>
    /// Fills interiorCostArr with the gold cost of each interior's next step. At level 0 the
    /// counter and door cost 0 and tables take their buy price. Above level 0 the cost is baseCost
    /// times that level's rate, so table 5 at level 2 costs 80000 * 0.51 = 40800.
    /// </summary>
    void InteriorCost()
    {
        for (int i = 0; i < interiorCostArr.Length; i++)
        {
            if (interiorObj[i].lv == 0) //lv이 0일때 = 구매전
            {
                if (i < 2) //카운터,문
                {
                    interiorCostArr[i] = 0;
                }
                else
                {
                    interiorCostArr[i] = buyTableCost[i - 2];
                }
            }
            else  //업그레이드
            {
                // doorTableUpgradeRate has 25 entries, so level 25 and above read as max level
                // with cost 0. The entries at 8, 13, 18 and 23 are not read, as those steps are
                // paid in gems.
                if (interiorObj[i].lv >= doorTableUpgradeRate.Length) //최대레벨
                {
                    interiorCostArr[i] = 0;
                }
                else if (i == 0)
                {
                    interiorCostArr[0] = baseCost[0] * counterUpgradeRate[interiorObj[i].lv];
                }
                else  //문,테이블
                {
                    interiorCostArr[i] = baseCost[i] * doorTableUpgradeRate[interiorObj[i].lv];
                }
            }
        }
    }
    /// <summary>
    /// Interiors at level 0 are unbought and hidden.
    /// </summary>
    void DisplayInteriorObj()
    {
        for (int i = 0; i < interiorObj.Length; i++)
        {
            if (interiorObj[i].lv > 0)
            {
                interiorObj[i].gameObject.SetActive(true);
            }
            else
            {
                interiorObj[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Recomputes costs first so the cost text is current. Below level 25, each line shows the
    /// current and next bonus as whole percents, so a door at level 7 reads "+12% -&gt; +25%". At
    /// level 25 the cost reads Max and only the current bonus is shown.
    /// </summary>
    void InteriorText()
    {
        InteriorCost();
        for (int i = 0; i < upgradeInteriorCostTx.Length; i++)
        {
            upgradeInteriorLvTx[i].text = "Lv." + interiorObj[i].lv;
            if (interiorObj[i].lv < 25)
            {
                upgradeInteriorCostTx[i].text = saveLoad.calculator.ChangeNumber(interiorCostArr[i]);

                if (i == 0) // counter
                {
                    upgradeInteriorExplainTx[i].text = "옷 판매가격 +" + (counterEffect[interiorObj[i].lv] * 100).ToString("F0")
                        + "% -> +" + (counterEffect[interiorObj[i].lv + 1] * 100).ToString("F0") + "%";
                }
                else if (i == 1) //door
                {
                    upgradeInteriorExplainTx[i].text = "손님방문율 +" + (doorTableEffect[interiorObj[i].lv] * 100).ToString("F0")
                        + "% -> +" + (doorTableEffect[interiorObj[i].lv + 1] * 100).ToString("F0") + "%";
                }
                else if (i > 1)//table
                {
                    upgradeInteriorExplainTx[i].text = "옷 판매확률 +" + (doorTableEffect[interiorObj[i].lv] * 100).ToString("F0")
                        + "% -> +" + (doorTableEffect[interiorObj[i].lv + 1] * 100).ToString("F0") + "%";
                }
            }
            else  //lv 25 최대레벨
            {
                upgradeInteriorCostTx[i].text = "Max";
                if (i == 0) // counter
                {
                    upgradeInteriorExplainTx[i].text = "옷 판매가격 +" + (counterEffect[interiorObj[i].lv] * 100).ToString("F0") + "%";
                }
                else if (i == 1) //door
                {
                    upgradeInteriorExplainTx[i].text = "손님방문율 +" + (doorTableEffect[interiorObj[i].lv] * 100).ToString("F0") + "%";
                }
                else if (i > 1)//table
                {
                    upgradeInteriorExplainTx[i].text = "옷 판매확률 +" + (doorTableEffect[interiorObj[i].lv] * 100).ToString("F0") + "%";
                }
            }
        }
    }
    /// <summary>
    /// Raises interior num by one level if the player can pay, then refreshes the menu; level 25 is
    /// the cap. Levels 8, 13, 18 and 23 are paid in gems from diaCost, so level 13 costs diaCost[1]
    /// = 100. Other levels are paid in gold from interiorCostArr, and half that gold is granted as
    /// user exp.
    /// </summary>
    public void UpgradeLv(int num)
    {
        int lv = interiorObj[num].lv;
        if (lv >= 25)
            return;
        // The lv >= 8 test is needed because C# remainders keep the sign: at level 3, (3 - 8) % 5
        // is also 0.
        if ((lv - 8) % 5 == 0 && lv >= 8)
        {
            lv = (lv - 8) / 5;
            if (GameManager.gameManager.CheckDia(diaCost[lv]))
            {
                GameManager.gameManager.SpendDia(diaCost[lv]);
                interiorObj[num].lv++;
                SetInteriorLv(num, interiorObj[num].lv);
            }
        }
        else if (GameManager.gameManager.CheckGold(interiorCostArr[num]))
        {
            GameManager.gameManager.SpendGold(interiorCostArr[num]);
            saveLoad.main.GetUserExp(interiorCostArr[num]/2);
            interiorObj[num].lv++;
            SetInteriorLv(num, interiorObj[num].lv);

            // The gold path can buy a table at level 0, so visibility is refreshed here.
            DisplayInteriorObj();
        }
        InteriorBt_Interactable();
    }
    /// <summary>
    /// Refreshes the menu text and costs, then enables each button only if the player can afford
    /// that interior's next step in its currency, and shows the gem or gold cost icon. It reads
    /// interiorCostArr after InteriorText rebuilds it, so it should follow any change to levels or
    /// currency.
    /// </summary>
    public void InteriorBt_Interactable()
    {
        InteriorText();
        int lv = 0;
        for (int i = 0; i < upgradeInteriorBt.Length; i++)
        {
            lv = interiorObj[i].lv;
            if ((lv - 8) % 5 == 0 && lv >= 8)
            {
                lv = (lv - 8) / 5;
                if (GameManager.gameManager.CheckDia(diaCost[lv]))
                {
                    upgradeInteriorBt[i].interactable = true;
                }
                else
                {
                    upgradeInteriorBt[i].interactable = false;
                }
                costImg[i].sprite = costSp[1];
            }
            else{
                // The lv < 25 test keeps max-level buttons off, since their cost reads 0.
                if (lv < 25 && GameManager.gameManager.CheckGold(interiorCostArr[i]))
                {
                    upgradeInteriorBt[i].interactable = true;
                }
                else
                {
                    upgradeInteriorBt[i].interactable = false;
                }
                costImg[i].sprite = costSp[0];
            }
        }
        IconImg();
    }
    /// <summary>
    /// Picks one of five icon sprites by level tier: below 9, 9 to 13, 14 to 18, 19 to 23, and 24
    /// up. Each gem-paid step (from 8, 13, 18 or 23) therefore moves the interior into a new tier;
    /// level 13 shows tier 1 and level 14 shows tier 2.
    /// </summary>
    void IconImg()
    {
        int lv = 0;
        int num = 0;
        for (int i = 0; i < upgradeInteriorIconImg.Length; i++)
        {
            lv = interiorObj[i].lv;
            if (lv < 9)
            {
                num = 0;
            }
            else if (9 <= lv && lv < 14)
            {
                num = 1;
            }
            else if (14 <= lv && lv < 19)
            {
                num = 2;
            }
            else if (19 <= lv && lv < 24)
            {
                num = 3;
            }
            else
            {
                num = 4;
            }


            if (i == 0)
            {
                upgradeInteriorIconImg[i].sprite = counterSp[num];
            }
            else if (i == 1)
            {
                upgradeInteriorIconImg[i].sprite = doorSp[num];
            }
            else
            {
                upgradeInteriorIconImg[i].sprite = tableSp[num];
            }
            upgradeInteriorIconImg[i].SetNativeSize();
        }
    }
    /// <summary>
    /// Reads saved levels and cloth codes. The first three interiors default to level 1 and the
    /// rest to 0 (unbought), and cloth codes default to -1. Pooled customers whose saved
    /// waitingCustom slot holds a cloth code then join the queue through AddWaitCustomList; this
    /// reads the first five entries of salesCustomList.
    /// </summary>
    public void LoadData()
    {
        for (int i = 0; i < interiorObj.Length; i++)
        {
            if (i < 3)
            {
                interiorObj[i].lv = ObscuredPrefs.GetInt("interiorLv" + i, 1);
            }
            else
            {
                interiorObj[i].lv = ObscuredPrefs.GetInt("interiorLv" + i, 0);
            }
            interiorObj[i].clothCode = ObscuredPrefs.GetInt("interiorClothCode" + i, -1);
        }
        for (int i = 0; i < 5; i++)
        {
            salesCustomList[i].clothCode = ObscuredPrefs.GetInt("waitingCustom" + i, -1);
            if (salesCustomList[i].clothCode > -1)
            {
                salesCustomList[i].num = i;
                AddWaitCustomList(salesCustomList[i]);
            }
        }
    }
    /// <summary>
    /// Saves under "interiorLv" plus the index, the key LoadData reads.
    /// </summary>
    public void SetInteriorLv(int num, int _lv)
    {
        ObscuredPrefs.SetInt("interiorLv" + num, _lv);
    }
    /// <summary>
    /// Saves under "interiorClothCode" plus the index, read back by LoadData.
    /// </summary>
    public void SetInteriorClothCode(int interiorIndex, int clothCode)
    {
        ObscuredPrefs.SetInt("interiorClothCode" + interiorIndex, clothCode);
    }
    /// <summary>
    /// Saves slot num of the queue under "waitingCustom" plus num; -1 marks an empty slot.
    /// </summary>
    public void SetWaitingCustom(int num, int clothCode)
    {
        ObscuredPrefs.SetInt("waitingCustom" + num, clothCode);
    }
}
