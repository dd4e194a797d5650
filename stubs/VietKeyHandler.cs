// Stands in for VietPad's input method (Net.SourceForge.Vietpad.InputMethod), written for this
// project from its callers: Telex and VNI typing of Vietnamese into a TextBox, RichTextBox or ComboBox.
using System;
using System.Text;
using System.Windows.Forms;

namespace Net.SourceForge.Vietpad.InputMethod
{
    public enum InputMethods { None, VNI, Telex }

    public class VietKeyHandler
    {
        public static bool VietModeEnabled;
        public static bool SmartMark;
        public static InputMethods InputMethod = InputMethods.Telex;

        // Each row: a vowel, then its forms with sắc, huyền, hỏi, ngã, nặng (tones 1..5).
        private static readonly string[] Rows =
        {
            "aáàảãạ", "ăắằẳẵặ", "âấầẩẫậ", "eéèẻẽẹ", "êếềểễệ", "iíìỉĩị",
            "oóòỏõọ", "ôốồổỗộ", "ơớờởỡợ", "uúùủũụ", "ưứừửữự", "yýỳỷỹỵ"
        };
        private const string Vowels = "aăâeêioôơuưy";
        private const string Shaped = "ăâêôơưđ";
        private static readonly string[] TelexShapes = { "aw", "aa", "ee", "oo", "ow", "uw", "dd" };
        private static readonly string[] VniShapes = { "a8", "a6", "e6", "o6", "o7", "u7", "d9" };
        private static readonly string[] Initials =
        {
            "", "b", "c", "ch", "d", "đ", "g", "gh", "gi", "h", "k", "kh", "l", "m", "n", "ng", "ngh", "nh",
            "p", "ph", "qu", "r", "s", "t", "th", "tr", "v", "x"
        };
        private static readonly string[] Finals = { "", "c", "ch", "m", "n", "ng", "nh", "p", "t" };
        private static readonly string[] Groups =
        {
            "a", "ă", "â", "e", "ê", "i", "o", "ô", "ơ", "u", "ư", "y",
            "ai", "ao", "au", "ay", "âu", "ây", "eo", "êu", "ia", "iê", "iu", "oa", "oă", "oe", "oi", "ôi", "ơi",
            "oo", "ua", "uâ", "uê", "ui", "uô", "uơ", "uy", "ưa", "ưi", "ưu", "ươ", "yê",
            "iêu", "oai", "oay", "oeo", "uây", "uôi", "uya", "uyê", "uyu", "ươi", "ươu", "yêu"
        };

        private readonly Control _control;
        private Control _current;   // the control the word below belongs to
        private int _start;         // where the word starts in the text
        private string _shown;      // the word as it stands in the control (null: no word yet)
        private string _seed;       // what the word was when we first met it
        private string _seedKeys;   // keys that would type _seed
        private string _typed;      // keys typed since
        private bool _foreign;      // the seed is no word we would compose: type keys as they are

        public VietKeyHandler(Control textComponent)
        {
            _control = textComponent;
        }

        public void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            Control c = sender is TextBoxBase || sender is ComboBox ? (Control)sender : _control;
            char k = e.KeyChar;
            bool wordKey = char.IsLetter(k) || (InputMethod == InputMethods.VNI && k >= '0' && k <= '9');
            string text;
            int caret, selected;
            Read(c, out text, out caret, out selected);
            if (!VietModeEnabled || InputMethod == InputMethods.None || e.Handled || !wordKey || selected > 0
                || !(c is TextBoxBase || c is ComboBox))
            {
                _shown = null;
                return;
            }
            bool same = c == _current && _shown != null && _start + _shown.Length == caret
                && string.CompareOrdinal(text, _start, _shown, 0, _shown.Length) == 0;
            if (!same)
            {
                _current = c;
                for (_start = caret; _start > 0 && char.IsLetter(text[_start - 1]); _start--) { }
                _shown = _seed = text.Substring(_start, caret - _start);
                _seedKeys = ToKeys(_seed);
                _typed = "";
                _foreign = Show("") != _seed;
            }
            _typed += k;
            string word = _foreign ? _shown + k : Show(_typed);
            if (word != _shown + k)
            {
                Replace(c, _start, _shown.Length, word);
                e.Handled = true;
            }
            _shown = word;
        }

        // The word for the keys typed; with SmartMark, the keys as typed when it is no Vietnamese syllable.
        private string Show(string typed)
        {
            bool ok;
            string word = Compose(_seedKeys + typed, out ok);
            return ok ? word : _seed + typed;
        }

        private static string Compose(string keys, out bool ok)
        {
            string w = "";
            int tone = 0;
            bool literal = false, broken = false, undone = false;
            foreach (char key in keys)
            {
                string nw = w;
                int nt = tone;
                int r = literal ? 0 : Apply(ref nw, ref nt, key);
                if (r == 1 && SmartMark && !IsSyllable(nw))
                    r = 0;
                undone = r == 2;
                if (r == 0)
                {
                    // A Telex vowel after the tone: English ("dose" is no "doé").
                    broken |= tone != 0 && InputMethod == InputMethods.Telex && IsVowel(char.ToLowerInvariant(key));
                    w += key;
                }
                else
                {
                    w = undone ? nw + key : nw;
                    tone = nt;
                    literal |= undone; // after "ss", "aaa"... the rest of the word is typed as it is
                }
            }
            ok = !SmartMark || (!broken && IsSyllable(w));
            return Render(w, tone);
        }

        // Applies one key to the word (letters without tone) and tone: 0 no mark, 1 mark put on, 2 mark taken off.
        private static int Apply(ref string w, ref int tone, char key)
        {
            char k = char.ToLowerInvariant(key);
            bool telex = InputMethod == InputMethods.Telex;
            string lw = w.ToLowerInvariant();
            int gs, gl;
            Parse(lw, out gs, out gl);
            int t = (telex ? "zsfrxj" : "012345").IndexOf(k);
            if (t >= 0)
            {
                if (gl == 0 || (t == 0 && tone == 0))
                    return 0;
                if (t == tone)
                {
                    tone = 0;
                    return 2;
                }
                tone = t;
                return 1;
            }
            if (telex ? k == 'd' : k == '9')
            {
                if (telex ? lw != "d" && lw != "đ" : lw.Length == 0 || "dđ".IndexOf(lw[0]) < 0)
                    return 0;
                bool off = lw[0] == 'đ';
                w = SetChar(w, 0, off ? 'd' : 'đ');
                return off ? 2 : 1;
            }
            if ((telex ? "aeow" : "678").IndexOf(k) < 0)
                return 0;
            string src, dst;
            switch (k)
            {
                case 'a': src = "aăâ"; dst = "ââa"; break;
                case 'e': src = "eê"; dst = "êe"; break;
                case 'o': src = "oơô"; dst = "ôôo"; break;
                case 'w': src = "uoaươă"; dst = "ươăuoa"; break;
                case '6': src = "aeoăơâêô"; dst = "âêôâôaeo"; break;
                case '7': src = "uoươ"; dst = "ươuo"; break;
                case '8': src = "aă"; dst = "ăa"; break;
                default: return 0;
            }
            string g = lw.Substring(gs, gl);
            if ((k == 'w' || k == '7') && (g.Contains("uo") || g.Contains("ươ")))
            {
                bool off = !g.Contains("uo");
                int p = gs + g.IndexOf(off ? "ươ" : "uo");
                w = SetChar(SetChar(w, p, off ? 'u' : 'ư'), p + 1, off ? 'o' : 'ơ');
                return off ? 2 : 1;
            }
            // The last vowel the key fits, unless an earlier one gives a better vowel group ("uaw" → "ưa").
            int pick = -1;
            for (int i = gs + gl - 1; i >= gs; i--)
            {
                int j = src.IndexOf(lw[i]);
                if (j < 0)
                    continue;
                if (pick < 0)
                    pick = i;
                if (Array.IndexOf(Groups, SetChar(lw, i, dst[j]).Substring(gs, gl)) >= 0)
                {
                    pick = i;
                    break;
                }
            }
            if (pick < 0)
                return 0;
            char to = dst[src.IndexOf(lw[pick])];
            w = SetChar(w, pick, to);
            return "aeou".IndexOf(to) >= 0 ? 2 : 1;
        }

        // Splits a lower-case word into initial consonants, vowel group (start gs, length gl) and final.
        private static void Parse(string lw, out int gs, out int gl)
        {
            int i = 0;
            while (i < lw.Length && !IsVowel(lw[i]))
                i++;
            if (i == 1 && (lw.StartsWith("qu") || lw.StartsWith("gi")) && lw.Length > 2 && IsVowel(lw[2]))
                i++;
            int j = i;
            while (j < lw.Length && IsVowel(lw[j]))
                j++;
            gs = i;
            gl = j - i;
        }

        // A Vietnamese syllable, or the start of one (consonants only).
        private static bool IsSyllable(string w)
        {
            string lw = w.ToLowerInvariant();
            int gs, gl;
            Parse(lw, out gs, out gl);
            string initial = lw.Substring(0, gs);
            if (gl == 0)
                return Array.Exists(Initials, x => x.StartsWith(initial, StringComparison.Ordinal));
            return Array.IndexOf(Initials, initial) >= 0 && Array.IndexOf(Groups, lw.Substring(gs, gl)) >= 0
                && Array.IndexOf(Finals, lw.Substring(gs + gl)) >= 0;
        }

        // Puts the tone on the vowel Vietnamese spelling puts it on (new style: hoà, khoẻ, thuỷ; mùa, tài).
        private static string Render(string w, int tone)
        {
            string lw = w.ToLowerInvariant();
            int gs, gl;
            Parse(lw, out gs, out gl);
            if (tone == 0 || gl == 0)
                return w;
            string g = lw.Substring(gs, gl);
            int p = g.LastIndexOfAny("ăâêôơư".ToCharArray());
            if (p < 0)
            {
                bool closed = gs + gl < lw.Length;
                p = closed || gl == 1 ? gl - 1 : gl >= 3 ? 1 : g == "oa" || g == "oe" || g == "uy" ? 1 : 0;
            }
            p += gs;
            return SetChar(w, p, Rows[Vowels.IndexOf(lw[p])][tone]);
        }

        // The keys that type a word, tone keys last ("thuốc" → "thuoocs" / "thuo6c1").
        private static string ToKeys(string word)
        {
            bool telex = InputMethod == InputMethods.Telex;
            var keys = new StringBuilder();
            string tones = "";
            foreach (char ch in word)
            {
                char lc = char.ToLowerInvariant(ch);
                foreach (string row in Rows)
                {
                    int t = row.IndexOf(lc);
                    if (t < 0)
                        continue;
                    lc = row[0];
                    if (t > 0)
                        tones += (telex ? "sfrxj" : "12345")[t - 1];
                    break;
                }
                int s = Shaped.IndexOf(lc);
                string k = s < 0 ? lc.ToString() : (telex ? TelexShapes : VniShapes)[s];
                keys.Append(char.IsUpper(ch) ? char.ToUpperInvariant(k[0]) + k.Substring(1) : k);
            }
            return keys + tones;
        }

        private static bool IsVowel(char c)
        {
            return Vowels.IndexOf(c) >= 0;
        }

        // Replaces the letter at i, keeping its case.
        private static string SetChar(string w, int i, char c)
        {
            return w.Substring(0, i) + (char.IsUpper(w[i]) ? char.ToUpperInvariant(c) : c) + w.Substring(i + 1);
        }

        private static void Read(Control c, out string text, out int caret, out int selected)
        {
            text = c == null ? "" : c.Text ?? "";
            caret = text.Length;
            selected = 0;
            var box = c as TextBoxBase;
            var combo = c as ComboBox;
            if (box != null)
            {
                caret = box.SelectionStart;
                selected = box.SelectionLength;
            }
            else if (combo != null)
            {
                caret = combo.SelectionStart;
                selected = combo.SelectionLength;
            }
            caret = Math.Max(0, Math.Min(caret, text.Length));
        }

        // Replaces length characters at start with s, leaving the caret right after it.
        private static void Replace(Control c, int start, int length, string s)
        {
            var box = c as TextBoxBase;
            var combo = c as ComboBox;
            if (box != null)
            {
                box.Select(start, length);
                box.SelectedText = s;
                box.Select(start + s.Length, 0);
            }
            else if (combo != null)
            {
                combo.Select(start, length);
                combo.SelectedText = s;
                combo.Select(start + s.Length, 0);
            }
        }
    }
}
