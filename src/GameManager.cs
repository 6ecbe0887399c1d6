/*
 * Holds the gold and diamond balances in one shared instance, shows them in two text fields and
 * writes every change to ObscuredPrefs with an immediate Save. Load must run before any check or
 * spend, since both balances start at zero. Gold is stored as text and parsed back to a double;
 * diamonds are stored as an int. When the balance is too low, the spend methods return false and
 * leave the balance, the text and the prefs unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameManager : MonoBehaviour
{
    public static GameManager gameManager;
    public Text goldText;
    public Text diaText;

    double gold;
    int dia;

    public int Dia{
        get { return dia; }
    }
    void Awake()
    {
        // The first instance becomes the shared one, and any later copy destroys its own game
        // object at once. The sleep timeout below is still set either way.
        if (gameManager == null)
        {

            gameManager = this;
        }
        else
        {
            DestroyImmediate(gameObject);
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public void Load()
    {
        string goldText = ObscuredPrefs.GetString("gold", "0");
        // The saved string comes from gold.ToString in SpendGold or GetGold, and the default "0"
        // covers a first run.
        gold = double.Parse(goldText);
        this.goldText.text = Calculator.calculator.ChangeNumber(gold);

        dia = ObscuredPrefs.GetInt("dia", 0);
        diaText.text = dia.ToString();
    }

    public bool CheckDia(int d)
    {
        // Any amount of zero or less passes this check.
        if (dia >= d)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool SpendDia(int d)
    {
        if (dia >= d)
        {
            dia -= d;
            diaText.text = dia.ToString();
            ObscuredPrefs.SetInt("dia", dia);
            ObscuredPrefs.Save();
            return true;
        }
        else
        {
            return false;
        }
    }

    public void GetDia(int d)
    {
        dia += d;
        diaText.text = dia.ToString();
        ObscuredPrefs.SetInt("dia", dia);
        ObscuredPrefs.Save();
    }


    public bool CheckGold(double g)
    {
        if (gold >= g)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public bool SpendGold(double g)
    {
        if (gold >= g)
        {
            gold -= g;
            goldText.text = Calculator.calculator.ChangeNumber(gold);
            // Gold is written as a string because it is a double, and Load reads it back with
            // double.Parse.
            ObscuredPrefs.SetString("gold", gold.ToString());
            ObscuredPrefs.Save();
            return true;
        }
        else
        {
            //골드가 부족합니다.
            return false;
        }
    }

    public void GetGold(double g)
    {
        // Unlike the spend methods, this adds without any check and saves at once.
        gold += g;
        goldText.text = Calculator.calculator.ChangeNumber(gold);
        ObscuredPrefs.SetString("gold", gold.ToString());
        ObscuredPrefs.Save();
    }
}
