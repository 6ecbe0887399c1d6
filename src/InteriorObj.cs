/*
 * Drives one shop fixture whose role is picked by code: 0 is the counter where a character serves
 * the first waiting customer, and codes above 1 are racks that show the sprite of the cloth they
 * hold. The counter loads a character's look from the character manager, then runs a 20-second
 * countdown coroutine that updates a slider and text once per second. When the countdown ends,
 * user experience is granted for the cloth, the counter completes the sale, and the character
 * either stays or goes back to the waiting pool. Fixtures reach each other through
 * salesManager.interiorObj.
 */
using Spine.Unity.Examples;
using System.Collections;
using TMPro;
using UnityEngine;

public class InteriorObj : MonoBehaviour
{
	[Header("scripts")]
	public SalesManager salesManager;
	public CharacterSetting characterImgs;
	public CharacterPoolingItem characterItem;
	public SpriteRenderer buffSp;
	public GameObject rankObjs;
	/// <summary>
	/// Indexed by rank minus one; DisplayCharacterBuffAndRank turns on only the entry that matches
	/// the character's rank.
	/// </summary>
	public GameObject[] rankObj = new GameObject[3];

	[Header("interiorinfo")]
	public int lv = 0;
	public int code = 0;
	public int characterCode;
	public int clothCode;
	public SpriteRenderer clothSp;
	public SpriteRenderer interiorObjSp;
	public CustomSlider timeSlider;
	public TextMeshPro timeTx;
	/// <summary>
	/// Seconds left in the current job, counted down by work(); maxWorkTime keeps the start value
	/// so the slider can show the remaining fraction.
	/// </summary>
	public float workTime;
	public float maxWorkTime;

	private int[] characterDisplayInfo = new int[7];
	/// <summary>
	/// Handle of the running work() coroutine; null means idle, which StartWork and StopWork check
	/// so that two countdowns never run at once.
	/// </summary>
	IEnumerator w;

	// Use this for initialization
	void Awake()
	{
		// Fixture code 1 leaves its time text's sorting order alone; every other code raises it to
		// 20 so it renders in front of lower orders.
		if (code != 1)
			timeTx.GetComponent<MeshRenderer>().sortingOrder = 20;
		// The counter starts with no character, so its buff icon and rank marks are hidden.
		if (code == 0)
			DisplayCharacterBuffAndRank(false);
	}

	public void Ini()
	{
		// Only the counter is reset: its figure gets outfit 0 and its timer is hidden.
		if (code == 0)
		{
			characterImgs.SelectClothes_Top(0, false);
			characterImgs.SelectClothes_Pants(0, false);
			characterImgs.SelectClothes_Shoes(0, false);
			timeSlider.gameObject.SetActive(false);
		}
	}

	public void ClickInterior_Table()
	{
		Debug.Log("click_Table");
		// Sales start only when the sales manager holds no character item, at least one rack has
		// cloth, this fixture has a level above 0 and characters are waiting.
		if (salesManager.characterItem == null && CheckHaveCloth())
		{
			Debug.Log("checkCloth = True");
			if (lv > 0 && salesManager.materialManager.characterWaitingList.Count > 0)
				salesManager.StartSales();
		}
	}

	private bool CheckHaveCloth()
	{
		// The tally starts at -1 and grows once for each qualifying rack, so any value above -1
		// means a rack from index 2 onward has a cloth and a level above 0. Indices 0 and 1 are
		// never checked.
		int clothCode = -1;
		for (int i = 2; i < salesManager.interiorObj.Length; i++)
		{
			if (salesManager.interiorObj[i].clothCode > -1 && salesManager.interiorObj[i].lv > 0)
				clothCode++;
		}
		if (clothCode == -1)
			return false;
		else
			return true;
	}

	public void DisplayCharacter()
	{
		// Fetches seven display indices for the current character and applies them in order, so
		// characterItem must be set before this call.
		characterDisplayInfo = salesManager.characterManager.CharacterDisplayInfo(characterItem.characterCode);
		characterImgs.SelectEyes(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Eyes]);
		characterImgs.SelectEyesColor(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Eyes_Color]);
		characterImgs.SelectHair(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Hair]);
		characterImgs.SelectHairColor(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Hair_Color]);
		characterImgs.SelectClothes_Top(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Cloth_Top], false);
		characterImgs.SelectClothes_Pants(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Cloth_Pants], false);
		characterImgs.SelectClothes_Shoes(characterDisplayInfo[(int)CharacterManager.characterDisplayNumClass.characterDisplay.Cloth_Shoes], false);
		characterImgs.Apply();
		characterImgs.gameObject.SetActive(true);
		DisplayCharacterBuffAndRank(true);
	}

	public void Display()
	{
		if (code > 1)
		{
			// A clothCode of -1 marks an empty rack and hides the sprite; any other value indexes
			// the cloth catalogue.
			if (clothCode == -1)
				clothSp.gameObject.SetActive(false);
			else
			{
				clothSp.sprite = salesManager.clothManager.clothItemInfo[clothCode].clothSp;
				clothSp.gameObject.SetActive(true);
			}
		}
	}

	void DisplayCharacterBuffAndRank(bool active)
	{
		if (active)
		{
			buffSp.sprite = salesManager.characterManager.characterEffectSp[salesManager.characterManager.characterInfo[characterItem.characterCode].effectCode];
			buffSp.gameObject.SetActive(true);
			// Rank is 1-based: a rank of 2 turns on rankObj[1] and turns off entries 0 and 2,
			// while a rank outside 1 to 3 leaves every mark off.
			for (int i = 0; i < rankObj.Length; i++)
			{
				if (salesManager.characterManager.characterInfo[characterItem.characterCode].rank - 1 == i)
				{
					rankObj[i].SetActive(true);
				}
				else
					rankObj[i].SetActive(false);
			}
			rankObjs.SetActive(true);
		}
		else
		{
			buffSp.gameObject.SetActive(false);
			rankObjs.SetActive(false);
		}
	}

	public void ClickCounter()
	{
		if (code == 0)
		{
			// Requires fixture 0 to be levelled and a customer to be waiting. If no character is
			// present, one is popped from the material manager's waiting list, and
			// DisplayCharacter then reads characterItem.
			if (salesManager.interiorObj[0].lv > 0 && salesManager.waitingCustomList.Count > 0)
			{
				if (characterItem != null)
				{
					DisplayCharacter();
					StartWork();
				}
				else if (salesManager.materialManager.characterWaitingList.Count > 0)
				{
					salesManager.materialManager.PopWatingItem(1, code);
					DisplayCharacter();
					StartWork();
				}
			}
		}
	}

	public void StartWork()
	{
		if (w == null)
		{
			salesManager.characterManager.UpdateCharacterState(characterItem.characterCode, 0);
			// The job's cloth comes from the first waiting customer, so the list must not be
			// empty; ClickCounter checks this.
			clothCode = salesManager.waitingCustomList[0].clothCode;
			// Fixed 20-second job, so the slider starts full at 20/20.
			maxWorkTime = workTime = 20f;
			timeTx.text = workTime.ToString("F0") + "s";
			timeSlider.Slider(workTime / maxWorkTime);
			timeSlider.gameObject.SetActive(true);
			salesManager.DisplayTutorialArrow_Calculation();
			w = work();
			StartCoroutine(w);
		}
	}
	/// <summary>
	/// Only halts the countdown; the timer text, slider, clothCode and character stay as they were.
	/// </summary>
	public void StopWork()
	{
		if (w != null)
		{
			salesManager.DisplayTutorialArrow_Calculation();
			StopCoroutine(w);
			w = null;
		}
	}

	IEnumerator work()
	{
		// Each pass waits one second and then drops one second. After 5 passes workTime is 15 and
		// the slider shows 15/20 = 0.75; after 20 passes the loop ends.
		while (workTime > 0)
		{
			yield return new WaitForSeconds(1f);
			workTime--;
			timeTx.text = workTime.ToString("F0") + "s";
			timeSlider.Slider(workTime / maxWorkTime);
		}
		// Reads clothCode before it is cleared below, so the experience reward and the sales text
		// use the cloth chosen in StartWork.
		salesManager.saveLoad.main.GetUserExp(salesManager.clothManager.clothItemInfo[clothCode].userSalesExp);
		salesManager.DisplaySalesExpTx(code, characterItem.characterCode, clothCode);
		if (code == 0)
		{
			salesManager.SellCloth();
			// For the counter, index 9 (code + 9) of the allocation array decides what happens to
			// the character. A value of -1 sets its state to -1, pushes it back to the waiting
			// pool and hides it with its marks; any other value keeps it at the counter with state
			// 1.
			if (salesManager.characterManager.allocationCharacterNumArr[code + 9] == -1)
			{
				salesManager.characterManager.UpdateCharacterState(characterItem.characterCode, -1);
				salesManager.materialManager.PushWaitingPooling(characterItem);
				characterItem = null;
				characterImgs.gameObject.SetActive(false);
				DisplayCharacterBuffAndRank(false);
			}
			else
				salesManager.characterManager.UpdateCharacterState(characterItem.characterCode, 1);
		}
		// Clearing w here lets the next StartWork run, and the tutorial arrow is recalculated last
		// so it sees the idle state.
		clothCode = -1;
		timeTx.text = string.Empty;
		timeSlider.gameObject.SetActive(false);
		w = null;
		salesManager.DisplayTutorialArrow_Calculation();
	}
}
