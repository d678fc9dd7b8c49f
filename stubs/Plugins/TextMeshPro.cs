// Stand-in for TextMesh Pro (TMPro): text components holding their text, colour and how many
// characters show; SetText formats numbers as TextMesh Pro does ({0} plain, {0:N} with N decimals,
// other specs as .NET custom number formats); an input field holding typed text. Own code.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace TMPro
{
    public abstract class TMP_Text : MonoBehaviour
    {
        [SerializeField] protected string m_text = "";
        [SerializeField] protected Color m_fontColor = Color.white;

        /// How many characters show (TextMesh Pro's default shows them all).
        public int maxVisibleCharacters = 99999;

        public string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }

        public Color color
        {
            get { return m_fontColor; }
            set { m_fontColor = value; }
        }

        public void SetText(string sourceText, float arg0)
        {
            text = Format(sourceText, arg0);
        }

        public void SetText(string sourceText, float arg0, float arg1)
        {
            text = Format(sourceText, arg0, arg1);
        }

        /// Replaces {i} with argument i: "{0}" shows the number as it is (no exponent), "{0:2}" with
        /// two decimals, any other spec ("{0:0.0}") as a .NET number format. Other text is kept.
        internal static string Format(string format, params float[] args)
        {
            if (format == null) return "";
            var result = new StringBuilder();
            int i = 0;
            while (i < format.Length)
            {
                char c = format[i];
                int close = c == '{' ? format.IndexOf('}', i) : -1;
                if (close > i)
                {
                    string inside = format.Substring(i + 1, close - i - 1);
                    string spec = null;
                    int colon = inside.IndexOf(':');
                    if (colon >= 0)
                    {
                        spec = inside.Substring(colon + 1);
                        inside = inside.Substring(0, colon);
                    }
                    int index;
                    if (int.TryParse(inside, NumberStyles.None, CultureInfo.InvariantCulture, out index) && index < args.Length)
                    {
                        result.Append(FormatNumber(args[index], spec));
                        i = close + 1;
                        continue;
                    }
                }
                result.Append(c);
                i++;
            }
            return result.ToString();
        }

        private static string FormatNumber(float value, string spec)
        {
            if (string.IsNullOrEmpty(spec)) return value.ToString("0.#####", CultureInfo.InvariantCulture);
            int decimals;
            if (int.TryParse(spec, NumberStyles.None, CultureInfo.InvariantCulture, out decimals))
                return Math.Round((double)value, Math.Min(decimals, 15), MidpointRounding.AwayFromZero)
                    .ToString("F" + decimals, CultureInfo.InvariantCulture);
            return value.ToString(spec, CultureInfo.InvariantCulture);
        }
    }

    /// A text in the world (rendered by a mesh renderer in the real thing).
    public class TextMeshPro : TMP_Text
    {
    }

    /// A text on a UI canvas.
    public class TextMeshProUGUI : TMP_Text
    {
    }

    /// An input field: the host types into it by setting text.
    public class TMP_InputField : MonoBehaviour
    {
        [SerializeField] private string m_Text = "";

        public TMP_Text textComponent;

        public bool isFocused { get; private set; }

        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "";
                m_Text = v;
                if (textComponent != null) textComponent.text = v;
            }
        }

        public void Select()
        {
            isFocused = true;
        }

        public void ActivateInputField()
        {
            isFocused = true;
        }
    }
}
