// Stand-in for TextMeshPro (namespace TMPro): a label that keeps its text and colour. SetText fills
// the {0}, {1}, {2} slots the way TextMeshPro does (numbers, with :N decimals).
namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        public string text;

        // Nothing is laid out (there is no font), so the text takes no width.
        public float preferredWidth
        {
            get { return 0f; }
        }

        public void SetText(string sourceText)
        {
            text = sourceText;
        }

        public void SetText(string sourceText, float arg0)
        {
            text = string.Format(sourceText, arg0);
        }

        public void SetText(string sourceText, float arg0, float arg1)
        {
            text = string.Format(sourceText, arg0, arg1);
        }

        public void SetText(string sourceText, float arg0, float arg1, float arg2)
        {
            text = string.Format(sourceText, arg0, arg1, arg2);
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}

namespace TMPro.Examples
{
}
