/*
 * Runs one crafting machine: a level bought with gold or diamonds, and a timed job in which a
 * character turns waiting time into a material of random rank. Ini must run first, because it
 * fills makingMaterialCount and the cost table and resets the display. UpgradeLv, Display and
 * MachineIconImg read lv to choose the price, the animated machine body and the icon.
 * ClickCharacter starts a job through StartMakingMaterial, which works out the duration and runs
 * the MakingMaterial coroutine stored in making; a null making marks the machine as idle. When the
 * countdown ends, the coroutine gets a code from CreateMaterialNum, credits materials and
 * experience through the managers, and then keeps the character or sends it back to the waiting
 * pool.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using Spine.Unity.Examples;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class MaterialMachine : MonoBehaviour
{
    [Header("character")]
    public CharacterSetting characterImgs;
    /// <summary>
    /// One marker per character rank; DisplayCharacterRankObj turns on the entry at rank minus one.
    /// </summary>
    public GameObject[] rankObj = new GameObject[3];
    public Image characterEffectImg;
    public GameObject rankObjs;

    [Header("scripts")]
    public MaterialManager materialManager;
    public CharacterManager characterManager;
    public CustomSlider timeSlider;

    [Header("objs")]
    public TextMeshPro makingTimeTx;

    [Header("vars")]
    public int index = 0;
    public float makingTime = 0;
    /// <summary>
    /// Duration at the start of the current job, kept so the slider can show the remaining
    /// fraction.
    /// </summary>
    private float maxMakingTime;
    public CharacterPoolingItem characterItem;

    [Header("machineInfo")]
    public int lv;
    /// <summary>
    /// Ini sets each entry to its own index, so a finished job yields as many materials as the
    /// machine level.
    /// </summary>
    public int[] makingMaterialCount = new int[26];
    
    /// <summary>
    /// Seconds per material, indexed by the machine's index (0 to 5).
    /// </summary>
    private float[] baseMakingTime = new float[] { 5, 10, 15, 20, 30, 60 };
    private int[] characterDisplayInfo = new int[7];
    /// <summary>
    /// Which of machineAniObjs is shown: 0 up to level 8, then (lv - 4) / 5, so 9 gives 1, 14 gives
    /// 2, 19 gives 3 and 24 gives 4.
    /// </summary>
    private int machineDisplayNum;

    
    

    public GameObject[] machineAniObjs = new GameObject[5];
    public Sprite[] iconSp = new Sprite[5];
    public SpriteRenderer machineImg;
    [Header("iconImg")]
    public Image machineIcon;
    public Text expTx;
    public Image materialImg;
    public Text materialCountTx;

    

    [Header("effect")]
    private float[] baseEffect = new float[] { 0, 1, 1.1f, 1.2f, 1.3f, 1.4f, 1.55f, 1.7f, 2.1f, 2.3f, 2.5f, 2.75f, 3f,3.75f,4.1f,
    4.5f,4.95f,5.4f,6.75f,7.4f,8.15f,9,9.8f,11.8f, 12.9f ,14 };
    [Header("cost")]
    public double[] cost = new double[25];
    /// <summary>
    /// Gold price of the first level, indexed by machine index; UpgradeLv charges it when lv is 0.
    /// </summary>
    private double[] fistCost = new double[] { 0, 0, 1000, 3000, 5000, 9000 };
    /// <summary>
    /// Per-level multiplier on baseExp; Ini truncates each product to a whole number and stores it
    /// in cost.
    /// </summary>
    private float[] costRate = new float[] { 0, 0.6681f, 1.01f, 1.53f, 2.31f, 3.5f, 5.29f, 8.59f, 11.89f, 17.68f, 26.28f, 39.07f, 62.705f, 86.34f, 128.4f, 190.8f, 283.7f, 455.35f, 627, 932,1385,2060,3305.5f,4551, 6766 };
    public int[] diaCost = new int[] { 5, 15, 40, 120 };

    [Header("exp")]
    private double baseExp = 10000;
    private double[] firstExp = new double[] { 0, 0, 500, 1500, 4500, 13500 };

    [Header("obj")]
    public int upgradable = 1;

    

    /// <summary>
    /// Handle of the running MakingMaterial coroutine; StartMakingMaterial, StopMakingMaterial and
    /// ClickCharacter all treat null as idle.
    /// </summary>
    IEnumerator making;

    

    

    public float MachineEffect(int _lv)
    {
        return baseEffect[_lv];
    }


    void Awake()
    {
        // Raises the text mesh's sorting order so the countdown draws over renderers with a lower
        // order in the same sorting layer.
        makingTimeTx.GetComponent<MeshRenderer>().sortingOrder = 10;
    }

    public void Ini()
    {
        if (index < 2)
        {
            // Machines 0 and 1 use a base of 5000 instead of 10000, which halves every cost from
            // level 1 upward.
            baseExp = 5000;
        }
        characterEffectImg.gameObject.SetActive(false);
        characterImgs.SelectClothes_Top(0,false);
        characterImgs.SelectClothes_Pants(0,false);
        characterImgs.SelectClothes_Shoes(0,false);
        expTx.gameObject.SetActive(false);
        materialImg.gameObject.SetActive(false);
        timeSlider.gameObject.SetActive(false);
        DisplayCharacterRankObj(false);
        characterImgs.Apply();
        for (int i = 0; i < makingMaterialCount.Length; i++)
        {
            makingMaterialCount[i] = i;
        }
        // Level 0 costs the fixed first price; later levels scale baseExp, so index 2 at level 2
        // costs (int)(10000 * 1.01) = 10100.
        cost[0] = (int)fistCost[index];
        for (int i = 1; i < cost.Length; i++)
        {
            cost[i] = (int)(baseExp * costRate[i]);
        }
        if(lv < 9)
        {
            machineDisplayNum = 0;
        }
        else
        {
            machineDisplayNum = (lv - 4) / 5;
        }
        Display();
        characterImgs.gameObject.SetActive(false);
        // Display runs before the character is hidden, so the machine body matches lv even though
        // no character is shown yet.
        materialManager.DisplayMachineTutorialArrow(true);
    }


    public void Display()
    {
        if (lv < 9)
        {
            machineDisplayNum = 0;
        }
        else
        {
            machineDisplayNum = (lv - 4) / 5;
        }

        for(int i=0; i < machineAniObjs.Length; i++)
        {
            if (machineDisplayNum == i)
            {
                machineAniObjs[i].gameObject.SetActive(true);
            }
            else
            {
                machineAniObjs[i].gameObject.SetActive(false);
            }
            // Animators stay off while idle; MakingMaterial turns on only the visible one for the
            // length of a job.
            machineAniObjs[i].GetComponent<Animator>().enabled = false;
        }
    }


    public void UpgradeLv()
    {
        int diaLv = -1;
        // The lv >= 8 check matters because C# remainders keep the sign: for lv 3, (3 - 8) % 5 is
        // 0. Levels 8, 13, 18 and 23 therefore cost diamonds, using diaCost entries 0 to 3.
        if ((lv - 8) % 5 == 0 && lv >= 8)
        {
            diaLv = (lv - 8) / 5;
            Debug.Log("dialv=" + diaLv);
            if (GameManager.gameManager.CheckDia(diaCost[diaLv]))
            {
                GameManager.gameManager.SpendDia(diaCost[diaLv]);
                // The diamond step still grants half the gold price of that level as user
                // experience, even though no gold is spent.
                materialManager.main.GetUserExp((cost[lv])/2);
                lv++;
                ObscuredPrefs.SetInt("materialMachineLv" + index, lv);
                materialManager.DisplayMachineTutorialArrow(true);
            }

        }
        else if (lv == 0)
        {
            if (GameManager.gameManager.CheckGold(fistCost[index]))
            {
                GameManager.gameManager.SpendGold(fistCost[index]);
                lv++;
                ObscuredPrefs.SetInt("materialMachineLv" + index, lv);
                // Only the first purchase refreshes the manager's machine display, since this is
                // the point where the machine becomes usable.
                materialManager.DisplayMachine();
                materialManager.main.GetUserExp(firstExp[index]);
                materialManager.DisplayMachineTutorialArrow(true);
            }
            
        }
        else
        {
            if (GameManager.gameManager.CheckGold(cost[lv]))
            {
                GameManager.gameManager.SpendGold(cost[lv]);
                materialManager.main.GetUserExp(cost[lv] / 2);
                lv++;
                ObscuredPrefs.SetInt("materialMachineLv" + index, lv);
                materialManager.DisplayMachineTutorialArrow(true);
            }
        }
        Debug.Log("lv = " + lv);
        Display();
        // The display and the buy button refresh whether or not the purchase succeeded, so a
        // failed check changes nothing.
        materialManager.BuyMachineBt_Interactable();
    }

    public void MachineIconImg()
    {
        // Icon tiers follow the same level bands as machineDisplayNum: up to 8, 9 to 13, 14 to 18,
        // 19 to 23, and above 23.
        if (lv <= 8)
        {
            machineIcon.sprite = iconSp[0];
        }
        else if (8 < lv && lv <= 13)
        {
            machineIcon.sprite = iconSp[1];
        }
        else if (13 < lv && lv <= 18)
        {
            machineIcon.sprite = iconSp[2];
        }
        else if (18 < lv && lv <= 23)
        {
            machineIcon.sprite = iconSp[3];
        }
        else
        {
            machineIcon.sprite = iconSp[4];
        }
        machineIcon.SetNativeSize();
    }


    
	public void ClickCharacter()
	{
		// A click starts nothing while a job runs or while the machine is unbought.
		if (making == null && lv > 0)
		{
			if(characterItem != null)
			{
				DisplayCharacter();
				StartMakingMaterial();
			}
			else
			{
                if(materialManager.characterWaitingList.Count > 0)
                {
                    // Takes the first waiting character for this machine; DisplayCharacter and
                    // StartMakingMaterial then read characterItem.
                    materialManager.PopWatingItem(0, index);
                    DisplayCharacter();
                    StartMakingMaterial();
                }
			}
            
		}
	}

	public void DisplayCharacter()
    {
        // The returned array is indexed by the characterDisplay enum values, one slot per visual
        // feature.
        characterDisplayInfo = characterManager.CharacterDisplayInfo(characterItem.characterCode);
        characterImgs.SelectEyes(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Eyes]);
        characterImgs.SelectEyesColor(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Eyes_Color]);
        characterImgs.SelectHair(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Hair]);
        characterImgs.SelectHairColor(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Hair_Color]);
        characterImgs.SelectClothes_Top(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Cloth_Top],false);
        characterImgs.SelectClothes_Pants(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Cloth_Pants],false);
        characterImgs.SelectClothes_Shoes(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Cloth_Shoes],false);
        // The Select calls only stage changes; Apply builds the combined appearance.
        characterImgs.Apply();
        characterImgs.gameObject.SetActive(true);
        characterEffectImg.sprite = characterManager.characterEffectSp[characterManager.characterInfo[characterItem.characterCode].effectCode];
        characterEffectImg.gameObject.SetActive(true);
    }

    void DisplayCharacterRankObj(bool active)
    {
        if (active)
        {
            for (int i = 0; i < rankObj.Length; i++)
            {
                // Ranks are 1-based, so rank 1 turns on rankObj[0] and all other markers are
                // hidden.
                if(characterManager.characterInfo[characterItem.characterCode].rank-1 == i)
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
            rankObjs.SetActive(false);
        }
    }

    public void StartMakingMaterial()
    {
        if(making == null)
        {
            materialManager.DisplayMachineTutorialArrow(false);
            // State 0 marks the character as busy; MakingMaterial later sets 1 or -1.
            characterManager.UpdateCharacterState(characterItem.characterCode, 0);
            // Seconds = base time × materials / level speed / character bonus. Example: index 0 at
            // level 2 with a bonus of 1 gives 5 × 2 / 1.1 ≈ 9.09, shown as "9s".
            maxMakingTime = makingTime = baseMakingTime[index] * makingMaterialCount[lv] / baseEffect[lv] / characterManager.
                CharacterEffect_Making(characterItem.characterCode,index);
            Debug.Log(index + " makingTime = " + baseMakingTime[index] + "   " + makingMaterialCount[lv] + "    " + baseEffect[lv]);
            makingTimeTx.text = makingTime.ToString("F0") + "s";
            timeSlider.gameObject.SetActive(true);
            DisplayCharacterRankObj(true);
            making = MakingMaterial();
            StartCoroutine(making);
        }
    }
    public void StopMakingMaterial()
    {
        if (making != null)
        {
            materialManager.DisplayMachineTutorialArrow(true);
            // Stopping leaves the character, slider and animator as they are; it only clears
            // making so a new job can start.
            StopCoroutine(making);
            making = null;
        }
    }

    IEnumerator MakingMaterial()
    {
        machineAniObjs[machineDisplayNum].GetComponent<Animator>().enabled = true;
        // The timer drops one per second, so a fractional time such as 9.09 runs for 10 ticks and
        // ends at about -0.91.
        while ( makingTime > 0)
        { 
            yield return new WaitForSeconds(1);
            makingTime--;
            makingTimeTx.text = makingTime.ToString("F0") + "s";
            timeSlider.Slider(makingTime / maxMakingTime);
        }
        machineAniObjs[machineDisplayNum].GetComponent<Animator>().enabled = false;
        int createCode = CreateMaterialNum();
        int materialIndex = materialManager.MaterialIndex(createCode);
        // Material count and character experience use the finished material's code, mapped to an
        // index in materialItemInfo.
        materialManager.SetMaterialCount(createCode, makingMaterialCount[lv]);

        double characterExp = characterManager.CharacterExp_Material(characterItem.characterCode,materialIndex);
        characterManager.GetCharacterExp(characterItem.characterCode, characterExp);
        materialManager.main.GetUserExp(materialManager.materialItemInfo[materialIndex].makingExp);
        expTx.text = "exp +" + materialManager.materialItemInfo[materialIndex].makingExp.ToString("F0");
        expTx.gameObject.SetActive(false);
        // Turning the popup off and then on restarts its activation even if it was still shown
        // from the last job.
        expTx.gameObject.SetActive(true);
        materialCountTx.text = "+"+ makingMaterialCount[lv];
        materialCountTx.gameObject.SetActive(true);
        materialImg.sprite = materialManager.materialItemInfo[materialIndex].materialSp;
        materialImg.gameObject.SetActive(false);
        materialImg.gameObject.SetActive(true);
        makingTimeTx.text = string.Empty;
        timeSlider.Slider(1);
        materialManager.saveLoad.clothManager.MakingClothBt_Interactable();
        // A value of -1 means no character is assigned to this machine slot, so the worker goes
        // back to the waiting pool and the machine shows no one. Otherwise it stays, with state 1.
        if(characterManager.allocationCharacterNumArr[index] == -1)
        {
            characterManager.UpdateCharacterState(characterItem.characterCode, -1);

            materialManager.PushWaitingPooling(characterItem);
            characterItem = null;
            characterImgs.gameObject.SetActive(false);
            characterEffectImg.gameObject.SetActive(false);
        }
        else
        {
            characterManager.UpdateCharacterState(characterItem.characterCode, 1);
        }
        DisplayCharacterRankObj(false);

        timeSlider.gameObject.SetActive(false);
        // making is cleared only after all rewards are given, so a click during this step cannot
        // start a second job.
        making = null;
        materialManager.Effect(index);
        materialManager.DisplayMachineTutorialArrow(true);
    }
 
    private float RandomNum()
    {
        // Unity's float Range can return 1 as well as 0, and a roll of 1 falls into the highest
        // rank of each band.
        return Random.Range(0f, 1f);
    }

    private int CreateMaterialNum()
    {
        int rank = -1;
        float randomNum = RandomNum();
       // Rank bands by level: up to 2 always rank 0; 3–7 gives 80% rank 0; 8–12, 13–17 and 18–22
       // split 20/60/20 over three ranks; 23–25 gives 20% rank 4.
       if(lv <= 2)
        {
            rank = 0;
        }
        else if(2 < lv && lv <= 7)
        {
            if(randomNum <= 0.8f)
            {
                rank = 0;
            }
            else
            {
                rank = 1;
            }
        }
        else if(7 < lv && lv <= 12)
        {
            if (randomNum <= 0.2f)
            {
                rank = 0;
            }
            else if(0.2f < randomNum && randomNum <= 0.8f)
            {
                rank = 1;
            }
            else
            {
                rank = 2;
            }
        }
        else if (12 < lv && lv <= 17)
        {
            if (randomNum <= 0.2f)
            {
                rank = 1;
            }
            else if (0.2f < randomNum && randomNum <= 0.8f)
            {
                rank = 2;
            }
            else
            {
                rank = 3;
            }
        }
        else if (17 < lv && lv <= 22)
        {
            if (randomNum <= 0.2f)
            {
                rank = 2;
            }
            else if (0.2f < randomNum && randomNum <= 0.8f)
            {
                rank = 3;
            }
            else
            {
                rank = 4;
            }
        }
        else if (22 < lv && lv <= 25)
        {
            if (randomNum <= 0.2f)
            {
                rank = 4;
            }
            else
            {
                rank = 5;
            }
        }
        // The code is a per-machine prefix followed by the rank digit; machine 2 at rank 1 gives
        // "1201", parsed as 1201.
        string code = string.Empty;
        if (index == 0)
        {
            code = "100" + rank;
        }
        else if (index == 1)
        {
            code = "110" + rank;
        }
        else if (index == 2)
        {
            code = "120" + rank;
        }
        else if (index == 3)
        {
            code = "130" + rank;
        }
        else if (index == 4)
        {
            code = "140" + rank;
        }
        else if (index == 5)
        {
            code = "150" + rank;
        }

        return int.Parse(code);
    }
}

[System.Serializable]
public class MaterialItemInfo
{
    public int materialCode;
    public string materialName;
    public int materialCount;
    public Sprite materialSp;
    public int materialCost;
    public double makingExp;

}
