// Stand-in for TextMesh Pro: a text component that keeps its state and needs a MeshRenderer.
using UnityEngine;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        Center = 514
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMeshPro : MonoBehaviour
    {
        public string text;
        public TextAlignmentOptions alignment;
        public float fontSize;
        public Color color;
    }
}
