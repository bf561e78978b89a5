// Stand-in for the TextMesh Pro package (TMPro): text components, the input field and font assets,
// without drawing.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject { }

    public abstract class TMP_Text : MaskableGraphic
    {
        string _text = "";
        public virtual string text { get => _text; set { _text = value ?? ""; SetVerticesDirty(); } }
        public TMP_FontAsset font { get; set; }
        public Material fontSharedMaterial { get; set; }
        public int maxVisibleCharacters { get; set; } = 99999;
    }

    public class TextMeshProUGUI : TMP_Text { }
    public class TextMeshPro : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        string _text = "";
        /// <summary>The label showing the text (set by the scene).</summary>
        public TMP_Text textComponent { get; set; }
        public TMP_FontAsset fontAsset { get; set; }
        public string text { get => _text; set { _text = value ?? ""; if (textComponent != null) textComponent.text = _text; } }
        public void SetGlobalFontAsset(TMP_FontAsset fontAsset)
        {
            this.fontAsset = fontAsset;
            if (textComponent != null) textComponent.font = fontAsset;
        }
    }
}
