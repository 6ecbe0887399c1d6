using UnityEngine;

/// <summary>
/// A drop-down list for OnGUI: the button opens and closes it, and picking a row closes it again.
/// </summary>
public static class VVPopupList
{
    public static bool List(Rect position, ref bool showList, ref int listEntry, GUIContent buttonContent, string[] list, GUIStyle listStyle, GUIStyle buttonStyle)
    {
        if (GUI.Button(position, buttonContent))
        {
            showList = !showList;
            return false;
        }
        if (!showList)
        {
            return false;
        }
        // Rows are 20 high and hang below the button.
        Rect listRect = new Rect(position.x, position.y + position.height, position.width, list.Length * 20);
        GUI.Box(listRect, string.Empty);
        int picked = GUI.SelectionGrid(listRect, listEntry, list, 1, listStyle);
        if (picked == listEntry)
        {
            return false;
        }
        listEntry = picked;
        showList = false;
        return true;
    }
}
