/*
 * Keeps a profanity list for chat: FilteringWordsIni copies the built-in words into
 * filteringWordsArr, and ChangeWords and CheckSwearing then scan that array. ChangeWords replaces
 * every occurrence of each listed word with two asterisks, whatever the word's length.
 */
using UnityEngine;

[System.Serializable]
public class FilterWords
{
    public string[] filteringWordsArr;
    string[] baseFliterWords = new string[] { "찐따", "씨바", "씨발","시발","애미","보지","자지","개새끼", "새끼", "쌔끼", "좆", "좃", "ㅅㅂ", "ㅂㅅ", "병신","가슴","슴가","씨발년","시발년","미친년","느금","fuck","놈","미친","ㅅㅂㄹㅁ","니미","씹","또라이","똘아이","등신","빠구리", "빠굴", "썅", "섹스", "쎅스", "Sex", "sex","쎅","창녀","창년" };

    public void FilteringWordsIni()
    {
        int length = baseFliterWords.Length;
        filteringWordsArr = new string[length];
        for(int i=0;i<filteringWordsArr.Length;i++)
        {
            filteringWordsArr[i] = baseFliterWords[i];
        }
    }

    public bool CheckSwearing(string txt)
    {
        for (int i = 0; i < filteringWordsArr.Length; i++)
        {
            // Contains is case-sensitive, so each casing must be listed separately, as with Sex
            // and sex.
            if (txt.Contains(filteringWordsArr[i]))
            {
                return true;
            }
        }
        return false;
    }
    public string ChangeWords(string txt)
    {
        string getText = txt;
        for (int i=0;i<filteringWordsArr.Length;i++)
        {
            if (getText.Contains(filteringWordsArr[i]))
            {
                getText = getText.Replace(filteringWordsArr[i], "**");
            }
        }
        return getText;
    }
    
}
