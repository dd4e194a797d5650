/*
 * Holds the text of one definition and renders it for display. The text is set when the object is
 * built or grown line by line, with each appended line separated by CRLF. It is then turned into
 * HTML fragments for a browser view, or into a ContentItemUC control whose editability depends on
 * the support flag. Two instances are equal when their texts compare as equal.
 */
using System;
using System.Windows.Forms;
using PharmacyTermDictionary.Boundaries;
using System.Drawing;

namespace PharmacyTermDictionary
{
    class DefineEntity
    {
        private String _strContent;
        /// <summary>
        /// Set only by the four-argument constructor, and no member of this class reads it.
        /// </summary>
        private PartOfSpeech _enumPartOfSpeech;
        public DefineEntity()
        {
            _strContent = "";
        }
        public DefineEntity(String s)
        {
            _strContent = s;
        }
        /// <summary>
        /// Wraps the current text of an edit control, so edited content can become a definition
        /// again.
        /// </summary>
        public DefineEntity(ContentItemUC ciuc)
        {
            _strContent = ciuc.GetText();
        }
        public DefineEntity(String s, PartOfSpeech pos)
        {
            _strContent = s;
            _enumPartOfSpeech = pos;
        }

        public void ConcatContent(String addedStr)
        {
            // The first append adds no leading separator, and later appends add CRLF first, so
            // appending "a" then "b" to an empty entity yields "a\r\nb".
            if (_strContent != "")
                _strContent = _strContent + "\r\n" + addedStr;
            else _strContent += addedStr;
        }

        public override String ToString()
        {
            return _strContent;
        }

        public String GetContent()
        {
            return _strContent;
        }

        public String DisplayContent()
        {
            String s = "<PRE>";
            // The icon path is built from the executable's folder, so the img folder must sit next
            // to the application.
            s += "<img src='" + Application.StartupPath + "/img/info.png' width='16' height='16'/> ";
            s += "<FONT STYLE='COLOR:BLACK'>" + _strContent;
            s += "</FONT></PRE>";
            return s;
        }

        /// <summary>
        /// Items for data flagged as supported by internet links are disabled and get no selection
        /// handler; otherwise the caller's handler is attached.
        /// </summary>
        public ContentItemUC DisplayContentByControl(byte isSupported, Bitmap img, string tooltip, ContentItemUC.SetItemVisible_ProcessHandler process)
        {
            ContentItemUC ciuc = new ContentItemUC();
            ciuc.UCImage = img;
            ciuc.BoxSize = BoxSize.MultiLine;
            ciuc.ToolTip = tooltip;
            ciuc.SetText(_strContent);
            if (isSupported == Setting.DATA_SUPPORTED_BY_LINKS_INTERNET)
                ciuc.Enabled = false;
            else
                ciuc.SetSelected_Process += new ContentItemUC.SetItemVisible_ProcessHandler(process);
            return ciuc;
        }

        public String DisplayContent(bool define)
        {
            String s = "<P>";
            String[] astr;
            // Splits on CRLF when present, else on bare LF, so text saved with either line ending
            // is broken into lines; empty content still yields one empty element.
            if (_strContent.Contains("\r\n"))
            {
                astr = _strContent.Split(new String[] { "\r\n" }, StringSplitOptions.None);
            }
            else astr = _strContent.Split(new String[] { "\n" }, StringSplitOptions.None);

            // true selects the definition icon, false the translation icon.
            if (!define)
                s += "<img src='" + Application.StartupPath + "/img/trans8.png' width='16' height='16'/> ";
            else
                s += "<img src='" + Application.StartupPath + "/img/deficon.png' width='16' height='16'/> ";

            if (astr == null || astr.Length == 0)
            {
                s += "[Vẫn chưa được định nghĩa]";
                s += "</P>";
            }
            else
            {
                // The line at ENGLISH_INDEX shares the paragraph with the icon, while the loop
                // below emits each line from index 1 onward in its own paragraph.
                s += "<FONT STYLE='COLOR:BLACK'>" + astr[Setting.ENGLISH_INDEX];
                s += "</FONT></P>";
            }

            for (int j = 1; j < astr.Length; j++)
            {
                s += "<P>";
                s += "<FONT STYLE='COLOR:BLACK'>" + astr[j];
                s += "</FONT></P>";
            }
            return s;
        }

        public bool Compare(DefineEntity def)
        {
            // String.CompareTo compares under the current culture, so equality here is
            // case-sensitive and culture-aware.
            return _strContent.CompareTo(def._strContent) == 0;
        }
    }


}
