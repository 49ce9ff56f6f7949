// Stand-in for the engine's text component library (namespace TMPro): a label's text and size,
// which nothing draws.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text { get; set; }

        public float fontSize { get; set; } = 36f;
    }
}
