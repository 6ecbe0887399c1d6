/*
 * Spawns NumberOfNPC identical yellow "@" text objects in Start, all at the world origin, using
 * either TextMeshPro or Unity's legacy TextMesh depending on SpawnType.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {
        public int SpawnType;
        public int NumberOfNPC = 12;
        public Font TheFont;

        void Awake()
        {
           
        }

        // Use this for initialization
        void Start()
        {
            // Spawn TMP and Text Objects
            for (int i = 0; i < NumberOfNPC; i++)
            {
                // Only a SpawnType of 0 takes the TextMeshPro path; any other value creates legacy
                // TextMesh objects.
                if (SpawnType == 0) // TMP
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMeshPro textMeshComponent = go.AddComponent<TextMeshPro>();
                    textMeshComponent.alignment = TextAlignmentOptions.Center;
                    textMeshComponent.fontSize = 96;
                    textMeshComponent.text = "@";
                    // Color32(255, 255, 0, 255) is opaque yellow, the same as on the legacy path.
                    textMeshComponent.color = new Color32(255, 255, 0, 255);
                }
                else // Normal Text
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMesh unityTextMesh = go.AddComponent<TextMesh>();
                    // A legacy TextMesh draws through its Renderer, so the font's material is
                    // assigned there as well as the font itself; TheFont must be set or this line
                    // throws.
                    unityTextMesh.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    unityTextMesh.font = TheFont;
                    unityTextMesh.anchor = TextAnchor.MiddleCenter;
                    unityTextMesh.fontSize = 96;
                    unityTextMesh.color = new Color32(255, 255, 0, 255);

                    unityTextMesh.text = "@";
                }

            }

        }

    }

}
