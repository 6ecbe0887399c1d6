/*
 * Animates one shopper walking a fixed route past racks 2 to 5, rolling at each rack whether it
 * buys the cloth shown there. The Move coroutine steps the figure 0.05 units at a random interval:
 * first down the left side, then right along the bottom, then up at x 0.8. The count field records
 * which rack on the current leg has been visited. A purchase empties that rack through the sales
 * manager and stops later rolls. At the end a buyer joins the manager's waiting customer list,
 * while a non-buyer hides itself.
 */
using Spine.Unity.Examples;
using System.Collections;
using UnityEngine;

public class SalesCustom : MonoBehaviour
{
	public SalesManager salesManager;
	public CharacterSetting characterImg;
	public SpriteRenderer wordBubbleSp;
	public TextMesh wordTx;

	/// <summary>
	/// Identifies this shopper when it is registered as a waiting customer.
	/// </summary>
	public int num;
	private bool isMove;
	private bool isBuy;
	/// <summary>
	/// Cloth taken from a rack on purchase, passed on together with num through SetWaitingCustom.
	/// </summary>
	public int clothCode;
	/// <summary>
	/// Tracks progress through the racks on each leg: 0 before the first rack, 1 after it, 2 after
	/// the second. It is reset to 0 between the down leg and the up leg.
	/// </summary>
	int count;

	IEnumerator m;

	[Header("words")]
	private string[] buyWords = {
		"와아..\n이 옷 정말 이쁘다..!",
		"이 옷이\n제일 좋아~!!",
		"어머!\n이건 꼭 사야해~!",
		"딱 내가 찾던\n스타일이네~~!!"
	};

	private string[] failBuyWords_haveClothCharacter =
	{
		"다음에\n다시 올게요.",
		"고민 좀\n해봐야겠네..",
		"혹시 다른 옷은\n없나요??",
		"나한테\n맞는 옷이 없네.."
	};

	string failBuyWords_noHaveClothCharacter = "아무도\n안계신가요~?";
	string noClothWord = "진열대에\n옷이 없네...";

	void Awake()
	{
		wordTx.GetComponent<MeshRenderer>().sortingOrder = 10;
		wordBubbleSp.gameObject.SetActive(false);
	}

	public void Display()
	{
		// The eye style is fixed at 10, while every other part is rolled independently.
		characterImg.SelectEyes(10);
		characterImg.SelectEyesColor(RandomNum());
		characterImg.SelectHair(RandomNum());
		characterImg.SelectHairColor(RandomNum());
		characterImg.SelectClothes_Top(RandomNum(), true);
		characterImg.SelectClothes_Pants(RandomNum(), true);
		characterImg.SelectClothes_Shoes(RandomNum(), true);
		characterImg.Apply();
	}

	int RandomNum()
	{
		// Integer Range excludes the upper bound, so the values run from 1 to 10.
		return Random.Range(1, 11);
	}

	public void StartMove()
	{
		// Restarts from the spawn point with no purchase and count 0; the call is ignored while a
		// walk is running.
		if (m == null)
		{
			transform.position = new Vector3(-2.6f, 1.3f, 0);
			isBuy = false;
			count = 0;
			isMove = true;
			m = Move();
			StartCoroutine(m);
		}
	}

	/// <summary>
	/// Also deactivates the whole object, so a stopped shopper must be re-enabled before StartMove.
	/// </summary>
	public void StopMove()
	{
		if (m != null)
		{
			isMove = false;
			wordBubbleSp.gameObject.SetActive(false);
			StopCoroutine(m);
			m = null;
			gameObject.SetActive(false);
		}
	}

	IEnumerator Move()
	{
		// One interval is used for the whole walk; for example, a roll of 3 gives 0.03 s per
		// 0.05-unit step.
		float stepTime = RandomStepTime();
		characterImg.IdleAnimation();
		while (transform.localPosition.y >= -3.75f)
		{
			// Z copies the current y, so depth follows height as the shopper walks.
			transform.localPosition = new Vector3(-2.6f, transform.localPosition.y - 0.05f, transform.localPosition.y);
			yield return new WaitForSeconds(stepTime);
			// Rack 2 is reached in the band -2.0 < y <= -1.4 and, thanks to count, checked once;
			// unlike racks 3 to 5, its level is not checked.
			if (transform.localPosition.y > -2.0f)
			{
				if (transform.localPosition.y <= -1.4f)
				{
					if (count == 0)
					{
						if (salesManager.interiorObj[2].clothCode == -1)
						{
							wordTx.text = noClothWord;
							wordBubbleSp.gameObject.SetActive(true);
						}
						BuyResult(2);
						count = 1;
						// Pauses the walk for a random time so the bubble stays up before it is
						// hidden.
						yield return new WaitForSeconds(salesManager.WaitRandomTime());
						wordBubbleSp.gameObject.SetActive(false);
					}
				}
			}
			else if (transform.localPosition.y <= -3.5f && count == 1)
			{
				if (!isBuy)
				{
					if (salesManager.interiorObj[3].lv > 0)
					{
						if (salesManager.interiorObj[3].clothCode == -1)
						{
							wordTx.text = "진열대에\n옷이 없네...";
							wordBubbleSp.gameObject.SetActive(true);
						}
						BuyResult(3);
						count = 2;
						yield return new WaitForSeconds(salesManager.WaitRandomTime());
					}
				}
			}
		}
		// The second and third legs share count, starting again from 0, so racks 4 and 5 use the
		// values 0 and 1.
		count = 0;
		while (transform.localPosition.x <= 0.8f)
		{
			transform.localPosition = new Vector3(transform.localPosition.x + 0.05f, -3.75f, -3.75f);
			yield return new WaitForSeconds(stepTime);
		}
		while (transform.localPosition.y <= 0f)
		{
			transform.localPosition = new Vector3(0.8f, transform.localPosition.y + 0.05f, transform.localPosition.y);
			yield return new WaitForSeconds(stepTime);
			// Rack 4 sits at the start of the climb (y <= -3.5) and rack 5 near the top (y >
			// -1.6). Each is rolled once, only before any purchase, and only if it has a level.
			if (transform.localPosition.y <= -3.5f)
			{
				if (count == 0)
				{
					if (!isBuy)
					{
						if (salesManager.interiorObj[4].lv > 0)
						{
							if (salesManager.interiorObj[4].clothCode == -1)
							{
								wordTx.text = "진열대에\n옷이 없네...";
								wordBubbleSp.gameObject.SetActive(true);
							}
							BuyResult(4);
							count = 1;
							yield return new WaitForSeconds(salesManager.WaitRandomTime());
						}
					}
				}
			}
			else if (transform.localPosition.y > -1.6f)
			{
				if (count == 1)
				{
					if (!isBuy)
					{
						if (salesManager.interiorObj[5].lv > 0)
						{
							if (salesManager.interiorObj[5].clothCode == -1)
							{
								wordTx.text = "진열대에\n옷이 없네...";
								wordBubbleSp.gameObject.SetActive(true);
							}
							BuyResult(5);
							count = 2;
							yield return new WaitForSeconds(salesManager.WaitRandomTime());
						}
					}
				}
			}
		}
		characterImg.IdleAnimation();
		yield return new WaitForSeconds(1f);
		Debug.Log(num + " character = " + isBuy);
		// A buyer stays active and is handed to the sales manager; a non-buyer is hidden by
		// StopMove and put back at the spawn point.
		if (isBuy)
		{
			salesManager.AddWaitCustomList(this);
			salesManager.SetWaitingCustom(num, clothCode);
		}
		else
		{
			StopMove();
			transform.localPosition = new Vector3(-2.6f, 1.3f, 0);
		}
		// Clears the handle so StartMove can run again.
		m = null;
	}

	void BuyResult(int num)
	{
		// On a successful roll, the rack's cloth moves to this shopper and the rack is cleared
		// both on the object and in the manager, then redrawn empty.
		isBuy = IsBuy(num);
		if (isBuy)
		{
			clothCode = salesManager.interiorObj[num].clothCode;
			salesManager.interiorObj[num].clothCode = -1;
			salesManager.SetInteriorClothCode(num, -1);
			salesManager.interiorObj[num].Display();
			salesManager.clothManager.PopSalesClothQueue();
			wordTx.text = buyWords[salesManager.RandomNumber_OneToFour()];
			wordBubbleSp.gameObject.SetActive(true);
			// isBuy stays true, so the later racks on the route are skipped.
			salesManager.SetIsSales(false);
			salesManager.DisplayTutorialArrow_Calculation();
		}
		else
		{
			// A failed roll speaks only if the rack held cloth, and the phrase depends on whether
			// the sales manager holds a character item.
			if (salesManager.interiorObj[num].clothCode > -1)
			{
				if (salesManager.characterItem != null)
					wordTx.text = failBuyWords_haveClothCharacter[salesManager.RandomNumber_OneToFour()];
				else
					wordTx.text = failBuyWords_noHaveClothCharacter;
				wordBubbleSp.gameObject.SetActive(true);
			}
		}
	}

	float RandomStepTime()
	{
		// An integer roll of 2 to 5, scaled by 0.01, gives 0.02 to 0.05 seconds.
		return Random.Range(2, 6) * 0.01f;
	}

	bool IsBuy(int num)
	{
		return ResultSales(num);
	}

	bool ResultSales(int num)
	{
		// A roll at or below the rack's rate is a sale: with a rate of 0.3, a roll of 0.25 sells
		// and a roll of 0.4 does not.
		float randomNum = Random.Range(0f, 1f);
		float successRate = salesManager.SuccessSalesRate(num);
		if (randomNum <= successRate)
			return true;
		else
			return false;
	}
}
