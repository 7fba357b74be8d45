// Stand-in for TextMesh Pro (TMPro): text components that hold their text and colour.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class TextMeshProUGUI : TMP_Text { }
}
