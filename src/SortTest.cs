/*
 * On Start, fills a list with three TT entries (a random in 0–99, b = i + 3) and logs them. It
 * then sorts the list ascending by a with a custom comparer and logs it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SortTest : MonoBehaviour
{
    public MaterialManager materialManager;

    public Queue<int> testQueue = new Queue<int>();
    public List<TT> testList = new List<TT>();
    // Start is called before the first frame update
    void Start()
    {
        AA();
    }

    public void AA()
    {
        int a =0;
        int b = 0;
        for (int i = 0; i < 3; ++i)
        {
            a = Random.Range(0, 100);
            b = i + 3;
            testList.Add(new TT(a, b));

            Debug.Log("=-=-="+i+"=-=-=");
            testList[i].Print();
        }
        // The comparer returns 1 when x.a is greater and -1 otherwise, which orders the entries
        // ascending by a.
        testList.Sort((x, y) => x.a > y.a ? 1 : -1);

        Debug.Log(" after sorting");
        for (int i = 0; i < testList.Count; ++i)
        {
            testList[i].Print();
        }
    }

    public class TT
    {

        public int a = 0;
        public int b = 0;

        public TT(int _a, int _b)
        {
            a = _a;
            b = _b;
        }
        public void Print()
        {
            Debug.Log("a = "+a+"  b = "+b);
        }
    }
}
