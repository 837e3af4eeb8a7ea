// Stand-in for TextMesh Pro's TMP_Text: a UI graphic holding its text.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        [SerializeField] protected string m_text = "";
        public virtual string text { get => m_text; set => m_text = value; }
        public void SetText(string sourceText) => text = sourceText;
    }
}
