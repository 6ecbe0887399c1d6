/*
 * Provides one persistent shared instance of formatting helpers. Awake keeps the first instance in
 * the static calculator field across scene loads. The methods turn second counts into clock or day
 * strings and large doubles into short forms with letter suffixes, and TemporaryValue evaluates a
 * ratio formula from two rates and a level. No method keeps state between calls; the only stored
 * data is the fixed letter table.
 */
using System.Text;
using UnityEngine;

public class Calculator : MonoBehaviour
{
    public static Calculator calculator;

    /// <summary>
    /// Suffix letters: the entry at n - 1 marks n groups of three digits removed by ChangeNumber.
    /// </summary>
    private string[] alphabet = new string[26] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };

    /// <summary>
    /// The first Calculator becomes the static instance and survives scene changes; any later one
    /// destroys its own GameObject at once.
    /// </summary>
    private void Awake()
    {
        if (calculator == null)
        {
            calculator = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    /// <summary>
    /// Formats seconds as m:ss with the minutes unpadded, so 125 gives "2:05" and 3725 gives
    /// "62:05"; any negative time gives "0:00".
    /// </summary>
    public string TimeText(int time)
    {
        string returningString;

        int m = 0;
        int s = 0;
        m = time / 60;
        s = time - m * 60;
        if (s < 0)
        {
            s = 0;
        }
        string sText;
        if (s < 10)
        {
            sText = "0" + s.ToString("F0");
        }
        else
        {
            sText = s.ToString("F0");
        }

        if (time >= 0)
        {
            returningString = m.ToString("F0") + ":" + sText;
        }
        else
        {
            returningString = "0:00";
        }

        return returningString;
    }


    /// <summary>
    /// Formats seconds as hh:mm:ss with two-digit fields: 3725 gives h 1, m 2, s 5 and so
    /// "01:02:05". Hours above 99 print in full, and zero or negative gives "00:00:00".
    /// </summary>
    public string TimeTextIncludeHour(int time)
    {
        StringBuilder sb = new StringBuilder();

        string returningString;
        int s;
        int m;
        int h = time / 3600;

        m = (time - 3600 * h) / 60;
        s = time - m * 60 - h * 3600;

        

        if (time > 0)
        {
            if (h < 10)
            {
                sb.Append(0);
                sb.Append(h);
            }
            else
            {
                sb.Append(h);
            }
            sb.Append(":");
            if (m < 10)
            {
                sb.Append(0);
                sb.Append(m);
            }
            else
            {
                sb.Append(m);
            }
            sb.Append(":");
            if (s < 0)
            {
                s = 0;
            }

            if (s < 10)
            {
                sb.Append(0);
                sb.Append(s);
            }
            else
            {
                sb.Append(s);
            }

            returningString = sb.ToString();
        }
        else
        {
            returningString = "00:00:00";
        }

        return returningString;
    }

    /// <summary>
    /// A time of at least 86400 seconds prints only the whole day count followed by a fixed suffix,
    /// so 90000 gives 1 day; shorter times use the same hh:mm:ss layout as TimeTextIncludeHour.
    /// </summary>
    public string TimeTextIncludeDay(int time)
    {
        StringBuilder sb = new StringBuilder();

        string returningString;
        int s;
        int m;
        int d = time / 86400;

        if (d > 0)
        {
            sb.Append(d);
            sb.Append("일");
            returningString = sb.ToString();
        }
        else
        {

            int h = time / 3600;

            m = (time - 3600 * h) / 60;
            s = time - m * 60 - h * 3600;



            if (time > 0)
            {
                if (h < 10)
                {
                    sb.Append(0);
                    sb.Append(h);
                }
                else
                {
                    sb.Append(h);
                }
                sb.Append(":");
                if (m < 10)
                {
                    sb.Append(0);
                    sb.Append(m);
                }
                else
                {
                    sb.Append(m);
                }
                sb.Append(":");
                if (s < 0)
                {
                    s = 0;
                }

                if (s < 10)
                {
                    sb.Append(0);
                    sb.Append(s);
                }
                else
                {
                    sb.Append(s);
                }

                returningString = sb.ToString();
            }
            else
            {
                returningString = "00:00:00";
            }
        }

        return returningString;
    }

    /// <summary>
    /// Uses the same day rule, but below a day only hours and minutes are appended, each followed
    /// by ":", so 3725 gives "01:02:"; zero or negative returns a fixed literal.
    /// </summary>
    public string TimeTextForPvpSeason(int time)
    {
        StringBuilder sb = new StringBuilder();

        string returningString;
        int m;
        int d = time / 86400;

        if (d > 0)
        {
            sb.Append(d);
            sb.Append("일");
            returningString = sb.ToString();
        }
        else
        {

            int h = time / 3600;

            m = (time - 3600 * h) / 60;

            if (time > 0)
            {
                if (h < 10)
                {
                    sb.Append(0);
                    sb.Append(h);
                }
                else
                {
                    sb.Append(h);
                }
                sb.Append(":");
                if (m < 10)
                {
                    sb.Append(0);
                    sb.Append(m);
                }
                else
                {
                    sb.Append(m);
                }
                sb.Append(":");


                returningString = sb.ToString();
            }
            else
            {
                returningString = "종료";
            }
        }

        return returningString;
    }

    /// <summary>
    /// Returns ratio2^(level + changePoint) / (1 + (ratio1 * ratio2)^changePoint * (ratio2 /
    /// ratio1)^level); with ratio1 2, ratio2 1, changePoint 1 and level 1 this is 1 / (1 + 2 * 0.5)
    /// = 0.5.
    /// </summary>
    public double TemporaryValue(double ratio1, double ratio2, int changePoint, int level)
    {
        double returningDouble;

        double r2_2L = level + changePoint;
        r2_2L = System.Math.Pow(ratio2, r2_2L);
        double r1_r2 = ratio1 * ratio2;
        r1_r2 = System.Math.Pow(r1_r2, changePoint);
        double r2_r1 = ratio2 / ratio1;
        r2_r1 = System.Math.Pow(r2_r1, level);

        returningDouble = r2_2L / (1 + r1_r2 * r2_r1);
        
        return returningDouble;
    }

    /// <summary>
    /// Divides by 1000 until the value is below 1000, counting the steps, then truncates to at most
    /// two decimals below 10, one decimal below 100 and none above. For example, 1234567 becomes
    /// 1.234567 after two steps, then 1.23 with suffix "B". G15 formatting hides the float noise
    /// left by the 0.01 multiply.
    /// </summary>
    public string ChangeNumber(double number)
    {
        StringBuilder returningStringBuilder = new StringBuilder(string.Empty);
        int alphabetIndex = 0;

        alphabetIndex = 0;
        while(number >= 1000)
        {
            number *= 0.001;
            alphabetIndex++;
        }

        if(number < 10)
        {
            number = System.Math.Truncate(number * 100);
            number *= 0.01;
        }
        else if(number < 100)
        {
            number = System.Math.Truncate(number * 10);
            number *= 0.1;
        }
        else
        {
            number = System.Math.Truncate(number);
        }

        returningStringBuilder.Append(number.ToString("G15"));

        // Above 26 steps a leading letter is added: 27 gives "A" and then index 1, so "AA"; 53
        // gives tempIndex 2, so "B" and then "A", making "BA".
        if(alphabetIndex > 26)
        {
            int tempIndex = (alphabetIndex - 1) / 26;
            
            returningStringBuilder.Append(alphabet[tempIndex - 1]);
            alphabetIndex -= 26 * tempIndex;
        }
        if(alphabetIndex > 0)
        {
            returningStringBuilder.Append(alphabet[alphabetIndex - 1]);
        }

        return returningStringBuilder.ToString();
    }
}
