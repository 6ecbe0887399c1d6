using UnityEngine;

public class csConsole : MonoBehaviour {

    public GUIStyle guistyle_0;
    public bool debug_check;

    /// <summary>
    /// Starts at 30 so log_num - 30 is never negative.
    /// </summary>
    private int log_num = 30;
    private string[] log = new string[10000];

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnEnable()
    {
        Application.RegisterLogCallback(HandleLog);
    }

    void OnDisable()
    {
        Application.RegisterLogCallback(null);
    }

    void OnGUI()
    {
        if (debug_check)
        {
            int rn = 0;
            for (int i = 0; i < 30; i++)
            {
                // With log_num 45, slots 15 to 44 are shown; slot 45 is the next free one.
                // Rows start at y -60, so the first three are drawn above the screen.
                GUI.Label(new Rect(50, -60 + rn, Screen.width, 25), log[log_num - 30 + i], guistyle_0);
                rn += 20;
            }
            rn += 20;
        }
    }



    void HandleLog(string logString, string stackTrace, LogType type)
    {
        // When the array is full, the last 29 entries move to the front, e.g. 9971..9999 to 0..28,
        // and the rest are cleared.
        if (log_num >= log.Length)
        {
            System.Array.Copy(log, log_num - 29, log, 0, 29);
            System.Array.Clear(log, 29, log.Length - 29);
            log_num = 29;
        }
        log[log_num] = logString;
        log_num++;
    }
}
