/*
 * A demo GUI that drives a VVClickEffect. It offers sliders for this camera's background colour, a
 * popup to pick the effect prefab, a pause button and an ignore-pause toggle. It also shows live
 * counts of spawned and pooled effects. Start must run before OnGUI because it fills the name list
 * that the popup reads.
 */
using UnityEngine;

public class VVClickEffectDemo : MonoBehaviour 
{
    //public flies
    public VVClickEffect effectHolder;
    public GameObject[] prefabs;

    //private files
    private int _selectedIndex = 0;
    private string[] _list;
    private GUIStyle _listStyle;
    private bool _showList = false;
    private bool _picked = false;

    void Start()
    {
        _list = new string[prefabs.Length];
        for (int i = 0; i < prefabs.Length; i++)
        {
            _list[i] = prefabs[i].name;
        }
        _listStyle = new GUIStyle();
        _listStyle.normal.textColor = Color.white;
        // A 2x2 white texture serves as the hover background, so the highlighted popup entry
        // stands out.
        Texture2D _light = new Texture2D(2, 2);
        Color[] colors = new Color[4];
        for (int i = 0; i < 4; i++)
        {
            colors[i] = Color.white;
        }
        _light.SetPixels(colors);
        _light.Apply();
        _listStyle.hover.background = _light;
        _listStyle.onHover.background = _light;
        _listStyle.padding.left = _listStyle.padding.right = _listStyle.padding.top = _listStyle.padding.bottom = 4;
        // The first prefab is active at start, so prefabs must not be empty.
        effectHolder.clickEffectPrefab = prefabs[0];
    }

    void OnGUI()
    {

        GUI.Box(new Rect(0, 0, 220, 100), string.Empty);
        string bg = string.Format("Background RGB: ({0:N2},{1:N2},{2:N2})", gameObject.GetComponent<Camera>().backgroundColor.r, gameObject.GetComponent<Camera>().backgroundColor.g, gameObject.GetComponent<Camera>().backgroundColor.b);
        GUI.Label(new Rect(10, 10, 200, 30), bg);
        gameObject.GetComponent<Camera>().backgroundColor = RGBSlider(new Rect(10, 40, 200, 10), gameObject.GetComponent<Camera>().backgroundColor);

        // The prefab is swapped only when List returns true, and each swap drains the effect pool.
        if (VVPopupList.List(new Rect(0, 100, 220, 40), ref _showList, ref _selectedIndex, new GUIContent(_list[_selectedIndex]), _list, _listStyle, null))
        {
            effectHolder.clickEffectPrefab = prefabs[_selectedIndex];
        }
        
        GUI.Label(new Rect(0, Screen.height - 120, 100, 40), "Time Scale: " + Time.timeScale);
        string pause = Time.timeScale == 0 ? "Resume" : "Pause";
        if (GUI.Button(new Rect(100, Screen.height - 120, 100, 40), pause))
        {
            // Toggles between frozen (0) and normal speed (1); any other nonzero time scale also
            // goes to 0.
            Time.timeScale = Time.timeScale == 0 ? 1 : 0;
        }

        effectHolder.ignorePause = GUI.Toggle(new Rect(200, Screen.height - 120, 100, 40), effectHolder.ignorePause, "Ignore Pause");

        // One child of the effect holder is its camera, hence the minus one.
        GUI.Label(new Rect(0, Screen.height - 80, 220, 40), "Particel Obj Count: " + (effectHolder.transform.childCount - 1));
        GUI.Label(new Rect(0, Screen.height - 40, 220, 40), "Particel In Pool: " + effectHolder.pool.PoolCount());
    }

    Color RGBSlider(Rect screenRect, Color rgb)
    {
        rgb.r = GUI.HorizontalSlider(screenRect, rgb.r, 0.0f, 1.0f);
        // Each slider sits 20 pixels below the last; starting at y 40, they land at 40, 60 and 80.
        screenRect.y += 20;
        rgb.g = GUI.HorizontalSlider(screenRect, rgb.g, 0.0f, 1.0f);
        screenRect.y += 20;
        rgb.b = GUI.HorizontalSlider(screenRect, rgb.b, 0.0f, 1.0f);
        return rgb;
    }
}
