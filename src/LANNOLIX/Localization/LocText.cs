/*
 * Writes localized text into the TMP_Text on the same GameObject. Any SetText call made before
 * Start sets _textSet, so Start's lookup of startResourceId is skipped and the earlier text stays.
 */
using TMPro;
using UnityEngine;

namespace LANNOLIX.Localization
{
    /// <summary>
    /// Shows the localized string of a resource id on the TMP text of its GameObject.
    /// </summary>
    public class LocText : MonoBehaviour
    {
        public const string Blank = "global_blank";

        public string startResourceId;

        private bool _textSet;

        private void Start()
        {
            if (!_textSet && !string.IsNullOrEmpty(startResourceId))
                SetTextByID(startResourceId);
        }

        public void SetTextByID(string id)
        {
            SetTextByIDFormat(id);
        }

        public void SetTextByIDFormat(string id, params object[] args)
        {
            string format = LocalizationManager.Instance.GetString(id);
            // With no args the string is used as is, so braces in it are not read as format items.
            SetText(args.Length > 0 ? string.Format(format, args) : format);
        }

        public void SetText(string text)
        {
            _textSet = true;
            var label = GetComponent<TMP_Text>();
            if (label)
                label.text = text;
        }
    }
}
