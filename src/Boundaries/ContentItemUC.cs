/*
 * Wraps a RichTextBox as one editable entry, with a label above and an image button beside it, and
 * colours words red when a shared word tree does not contain them. Typing also passes through a
 * Vietnamese key handler attached in the constructor. Key, mouse, leave and text-change events set
 * textChanged, forceCheck, changePos and textLength, and SpellCheckAsTextChanged reads these to
 * decide whether to recheck the whole text or only the word at the caret. When checking as typing
 * is off, SetSpellCheckingOn runs SpellCheckAllText instead. In multiline mode the text-change
 * handler grows or shrinks the box and the control one text-line height at a time, and clicking
 * the image button raises SetSelected_Process.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using Soldadex.Collections;


namespace PharmacyTermDictionary.Boundaries
{
    public partial class ContentItemUC : UserControl
    {
        /// <summary>
        /// Order matters: InitializeComponent must create tboxContent first, and its height is
        /// forced to 21 before being stored as the single-line height. The text metrics measured
        /// below set the per-line step used when the box resizes.
        /// </summary>
        public ContentItemUC()
        {
            InitializeComponent();
            _bSelected = false;
            tboxContent.Height = 21;

            // VietModeEnabled is set through the type rather than an instance, so it applies to
            // every VietKeyHandler, not just this control's.
            Net.SourceForge.Vietpad.InputMethod.VietKeyHandler.VietModeEnabled = true;
            _VietKeyHandler = new Net.SourceForge.Vietpad.InputMethod.VietKeyHandler(tboxContent);
            // This handler is added after the designer's tboxContent_KeyPress, so for each key
            // press it runs second.
            tboxContent.KeyPress += new KeyPressEventHandler(_VietKeyHandler.OnKeyPress);

            _iSingleLineHeight = tboxContent.Height;
            // The renderer reads metrics of the themed text-edit element, and their Height becomes
            // the step by which the multiline box grows or shrinks for each line.
            _renderer = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(System.Windows.Forms.VisualStyles.VisualStyleElement.TextBox.TextEdit.Normal);

            // GetTextMetrics needs a device context; the using block disposes it straight after
            // the measurement.
            using (Graphics graph = this.CreateGraphics())
            {
                _tMetric = _renderer.GetTextMetrics(graph);
                if (_tMetric.Height == 0) _tMetric.Height = tboxContent.Font.Height; // Mono: renderer cho chiều cao 0
            }
            // defaultFont is reapplied to all text after a paste so pasted formatting is replaced;
            // SetFontBold changes it.
            defaultFont = tboxContent.Font;
        }
        #region Attributes
        const int MAX_CHARS_IN_LINE = 100;
        private Net.SourceForge.Vietpad.InputMethod.VietKeyHandler _VietKeyHandler;
        private TermElement _enumType;
        private BoxSize _enumSize;
        /// <summary>
        /// The image is held by this control and disposed in Terminate.
        /// </summary>
        private Bitmap _bmpImg;
        private System.Windows.Forms.VisualStyles.VisualStyleRenderer _renderer;
        private System.Windows.Forms.VisualStyles.TextMetrics _tMetric;
        private Font defaultFont;
        private bool _bSelected = false;
        private bool _bClicked;
        private int _iSingleLineHeight;
        /// <summary>
        /// Shared by every instance; while it is null no checking runs. Words are looked up after
        /// ToLower, so only the lower-case form in the tree counts as a match.
        /// </summary>
        public static BinarySearchTree<string> SpellChecker = null;
        /// <summary>
        /// Static switches for every instance: IsSpellCheckingOn gates both checkers, while
        /// checkAsTyping selects SpellCheckAsTextChanged when true or SpellCheckAllText when false.
        /// Each checker does nothing when the flag points to the other one.
        /// </summary>
        public static bool IsSpellCheckingOn = true;
        public static bool checkAsTyping = false;

        string _strToolTip;
        string _strInfo;

        public delegate void SetItemVisible_ProcessHandler();
        SetItemVisible_ProcessHandler _SetSelectedProcess;

        /// <summary>
        /// The colour restored on correct words, on pasted text and at the caret after a check;
        /// SetForeColor updates it.
        /// </summary>
        Color _clrCurrent = Color.Black;

        #endregion

        #region Properties
        public TermElement Type
        {
            get { return _enumType; }
            set { _enumType = value; }
        }
        public BoxSize BoxSize
        {
            get { return _enumSize; }
            set
            {
                // Setting the size switches Multiline, which decides whether the text-change
                // handler resizes the box at all.
                _enumSize = value; SetBoxSize(_enumSize);
            }
        }
        public Bitmap UCImage
        {
            get { return _bmpImg; }
            set
            {
                _bmpImg = value;
                // A null image is stored but not passed on, so the button keeps whatever image it
                // had before.
                if (_bmpImg != null)
                {
                    ucSelectedBtn.Image = _bmpImg;
                }
            }
        }
        /// <summary>
        /// Set to true by the image button click; only this setter clears it.
        /// </summary>
        public bool Clicked
        {
            get { return _bClicked; }
            set { _bClicked = value; ; }
        }
        public bool Selected
        {
            get { return _bSelected; }
            // Assigning any value flips the state through SetControlSelected, so assigning true
            // twice leaves the item unselected.
            set { SetControlSelected(); }
        }

        public void SetWidth(int width)
        {
            this.Width = width;
        }
        public string Info
        {
            get { return _strInfo; }
            set { _strInfo = value; lblInfo.Text = _strInfo; }
        }
        public string ToolTip
        {
            get { return _strToolTip; }
            // The tooltip text also overwrites the label, so lblInfo shows whichever of Info or
            // ToolTip was set last.
            set { _strToolTip = value; ucSelectedBtn.ToolTip = _strToolTip; lblInfo.Text = _strToolTip; }
        }

        /// <summary>
        /// The add and remove accessors are marked Synchronized, so handlers subscribed from
        /// several threads at once are not lost.
        /// </summary>
        public event SetItemVisible_ProcessHandler SetSelected_Process
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { _SetSelectedProcess += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { _SetSelectedProcess -= value; }
        }
        #endregion

        #region User Define Functions
        public string GetText()
        {
            return tboxContent.Text;
        }

        public void SetText(string text)
        {
            tboxContent.Text = text;
        }
        /// <summary>
        /// MultiLine turns Multiline on; every other BoxSize value turns it off.
        /// </summary>
        private void SetBoxSize(BoxSize size)
        {
            switch (size)
            {
                case BoxSize.MultiLine:
                    {
                        tboxContent.Multiline = true;
                        break;
                    }
                default:
                    {
                        tboxContent.Multiline = false;
                        break;
                    }
            }
        }

        /// <summary>
        /// Setting both ForeColor and SelectionColor colours the existing text and the text typed
        /// at the caret; _clrCurrent keeps the value for later restores.
        /// </summary>
        public void SetForeColor(Color clr)
        {
            tboxContent.ForeColor = clr;
            tboxContent.SelectionColor = clr;
            _clrCurrent = clr;
        }
        /// <summary>
        /// The font is replaced with 10pt bold and saved as defaultFont, so text pasted later is
        /// forced to bold as well.
        /// </summary>
        public void SetFontBold()
        {
            tboxContent.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold, GraphicsUnit.Point);
            tboxContent.SelectionFont = tboxContent.Font;
            defaultFont = tboxContent.Font;
        }

        public void Terminate()
        {
            ucSelectedBtn.Terminate();
            if (_bmpImg != null) _bmpImg.Dispose();
        }

        /// <summary>
        /// Toggles the state: an unselected item becomes selected and turns Thistle, and a selected
        /// item becomes unselected and turns transparent.
        /// </summary>
        private void SetControlSelected()
        {
            if (_bSelected == false)
            {
                this.BackColor = Color.Thistle;
                _bSelected = true;
            }
            else
            {
                this.BackColor = Color.Transparent;
                _bSelected = false;
            }
        }
        /// <summary>
        /// Marks the item as clicked and raises SetSelected_Process; the background changes only if
        /// a handler then sets Selected.
        /// </summary>
        private void ucSelectedBtn_Click(object sender, EventArgs e)
        {
            _bClicked = true;
            if (_SetSelectedProcess != null) _SetSelectedProcess();
        }

        #endregion

        #region Text Box
        /// <summary>
        /// Turning checking on resets textLength and rechecks all the text, though
        /// SpellCheckAllText does nothing while checkAsTyping is true. Turning it off recolours all
        /// text to _clrCurrent, which removes the red marks, but only while the box is enabled.
        /// </summary>
        public void SetSpellCheckingOn(bool isOn)
        {
            if (isOn)
            {
                textLength = 0;
                SpellCheckAllText();
            }
            else
            {
                if (tboxContent.Enabled)
                {
                    tboxContent.SelectAll();
                    tboxContent.SelectionColor = _clrCurrent;
                }
            }
        }
        /// <summary>
        /// Uses the same line-fitting logic as tboxContent_TextChanged_1, but keeps at least two
        /// lines of height and does not save or restore the caret.
        /// </summary>
        private void tboxContent_TextChanged(object sender, EventArgs e)
        {
            if (tboxContent.Multiline)
            {
                int NoOfLine, NoOfBox;

                if (tboxContent.TextLength > 0)
                {
                    // GetLineFromCharIndex on the last character gives the zero-based index of the
                    // last line; a trailing newline starts one more line, hence the increment.
                    NoOfLine = tboxContent.GetLineFromCharIndex(tboxContent.Text.Length - 1);

                    if (tboxContent.Text[tboxContent.Text.Length - 1] == '\n')
                    {
                        NoOfLine++;
                    }

                    // NoOfBox is how many text lines fit in the current height. The loop changes
                    // the height one line at a time until NoOfLine equals NoOfBox - 1, which means
                    // the box holds exactly the number of lines in the text.
                    NoOfBox = tboxContent.Height / _tMetric.Height;
                    do
                    {
                        if (NoOfLine > NoOfBox - 1)
                        {
                            tboxContent.Height += _tMetric.Height;
                            this.Height += _tMetric.Height;
                            NoOfBox++;
                        }
                        else if ((NoOfLine < NoOfBox - 1) && NoOfBox > 2)
                        {
                            tboxContent.Height -= _tMetric.Height;
                            this.Height -= _tMetric.Height;
                            NoOfBox--;
                        }
                    } while (NoOfLine != NoOfBox - 1 && NoOfBox > 2);
                }
                else
                {
                    // Empty text shrinks the box until no more than two lines fit.
                    NoOfBox = tboxContent.Height / _tMetric.Height;

                    while (NoOfBox > 2)
                    {
                        tboxContent.Height -= _tMetric.Height;
                        this.Height -= _tMetric.Height;
                        NoOfBox = tboxContent.Height / _tMetric.Height;
                    }
                }
            }
        }
        private void ContentItemUC_Load(object sender, EventArgs e)
        {
            // Turns on user painting with optimized double buffering once the control loads.
            this.SetStyle(ControlStyles.UserPaint| ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }
        /// <summary>
        /// State shared between the event handlers and SpellCheckAsTextChanged. textLength 0 means
        /// the next check splits the whole text, and textChanged means the text has changed since
        /// the last check. forceCheck skips the caret word-boundary test once, and changePos is the
        /// caret minus one after the last non-empty change, or -1 before any.
        /// </summary>
        int textLength = 0;
        bool textChanged = false;
        bool forceCheck = false;
        int changePos = -1;

        /// <summary>
        /// SplitLine turns each of these characters into a space, so they all act as word
        /// separators.
        /// </summary>
        char[] replacedChars = new char[] { '.', ',', ';', ':', '>', '<', '!', '~', '+', '/', '*', '=', '|', '\\', '/', '?', ']', '[', '}', '{', ')', '(', '&', '#', '@', '!', '$', '^', '&','\n','\r','-'};
        /// <summary>
        /// clipboardText is filled when Ctrl+V is previewed. isPasted makes the next text change
        /// reapply defaultFont and _clrCurrent to all text.
        /// </summary>
        string clipboardText="";
        bool isPasted = false;
        /// <summary>
        /// The handler wired to TextChanged: it records where the edit happened, resets formatting
        /// after a paste, then fits the height to the number of lines.
        /// </summary>
        private void tboxContent_TextChanged_1(object sender, EventArgs e)
        {
            if (tboxContent.Text.Length == 0)
            {
                textChanged = false;
                tboxContent.SelectionColor = _clrCurrent;
            }
            else
            {
                textChanged = true;
                // SelectionStart sits just after the inserted character, so subtracting one points
                // at that character; typing 'a' into empty text gives SelectionStart 1 and
                // changePos 0.
                changePos = tboxContent.SelectionStart - 1;
            }
            if (isPasted)
            {
                // The caret is saved first because SelectAll and the formatting calls move it;
                // afterwards pasted rich text shows in the default font and colour.
                int startPos = tboxContent.SelectionStart;
                tboxContent.SelectionStart = 0;
                tboxContent.SelectAll();
                tboxContent.SelectionFont = defaultFont;
                tboxContent.SelectionColor = _clrCurrent;
                tboxContent.DeselectAll();
                tboxContent.SelectionStart = startPos;
                tboxContent.SelectionLength = 0;
                isPasted = false;
            }
            if (tboxContent.Multiline)
            {
                int NoOfLine, NoOfBox;
                int pos=0;
                // The caret is saved and set to 0 while resizing, then put back at the end of this
                // block.
                pos = tboxContent.SelectionStart;
                if (tboxContent.TextLength > 0)
                {

                    NoOfLine = tboxContent.GetLineFromCharIndex(tboxContent.Text.Length - 1);

                    if (tboxContent.Text[tboxContent.Text.Length - 1] == '\n')
                    {
                        NoOfLine++;
                    }

                    // Example: with a metric height of 13 and a box height of 26, NoOfBox is 2.
                    // Three lines give NoOfLine 2, so both heights grow to 39 and NoOfBox becomes
                    // 3, and since 2 equals 3 - 1 the loop ends. Unlike the other handler, this
                    // one can shrink down to one line.
                    NoOfBox = tboxContent.Height / _tMetric.Height;

                    tboxContent.SelectionStart = 0;
                    do
                    {
                        if (NoOfLine > NoOfBox - 1)
                        {
                            tboxContent.Height += _tMetric.Height;
                            this.Height += _tMetric.Height;
                            NoOfBox++;
                        }
                        else if ((NoOfLine < NoOfBox - 1) && NoOfBox > 1)
                        {
                            tboxContent.Height -= _tMetric.Height;
                            this.Height -= _tMetric.Height;
                            NoOfBox--;
                        }
                    } while (NoOfLine != NoOfBox - 1 && NoOfBox > 1);
                }
                else
                {
                    // Empty multiline text shrinks the box until only one line fits.
                    NoOfBox = tboxContent.Height / _tMetric.Height;
                    tboxContent.SelectionStart = 0;
                    while (NoOfBox > 1)
                    {
                        tboxContent.Height -= _tMetric.Height;
                        this.Height -= _tMetric.Height;
                        NoOfBox = tboxContent.Height / _tMetric.Height;
                    }
                }
                tboxContent.SelectionStart = pos;
            }
        }

        /// <summary>
        /// On Ctrl+V with text on the clipboard, that text is read into clipboardText before
        /// KeyDown runs.
        /// </summary>
        private void tboxContent_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.Control)//CTRL + V
                if (e.KeyCode == Keys.V)
                {
                    if (Clipboard.ContainsText())
                    {
                        clipboardText = Clipboard.GetText();
                    }
                    else
                        return;
                }
        }
        /// <summary>
        /// Ctrl+V sets isPasted so that TextChanged_1 resets the pasted formatting, and returns
        /// early when the clipboard holds no text. The switch then forces a word check for keys
        /// that end a word or move the caret away: Return, Space, Page Up/Down, Home/End and the
        /// vertical arrows.
        /// </summary>
        private void tboxContent_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)//CTRL + V
                if (e.KeyCode == Keys.V)
                {
                    if (Clipboard.ContainsText())
                    {
                        isPasted = true;
                        TextBox tb=new TextBox();
                        tb.Text=Clipboard.GetText(TextDataFormat.UnicodeText);
                        string text=tb.Text;
                        tboxContent.Text.Insert(tboxContent.SelectionStart, text);
                    }
                    else
                        return;
                }
            switch (e.KeyCode)
            {
                case Keys.Return:
                case Keys.Space:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.End:
                case Keys.Home:
                case Keys.Up:
                case Keys.Down:
                    {
                        forceCheck = true;
                        if (checkAsTyping) SpellCheckAsTextChanged();
                        break;
                    }
                // Left triggers a check only when the character before the caret is a space, that
                // is, when the caret leaves the start of a word. The bounds tests keep
                // SelectionStart - 1 inside the text.
                case Keys.Left:
                    {
                        if (checkAsTyping)
                            if (tboxContent.Text.Length > 0 && tboxContent.SelectionStart < tboxContent.Text.Length && tboxContent.SelectionStart > 0)
                                if (tboxContent.Text[tboxContent.SelectionStart - 1] == ' ')
                                {
                                    forceCheck = true;
                                    SpellCheckAsTextChanged();
                                }
                        break;
                    }
                // Right triggers a check only when the character at the caret is a space, the end
                // of the current word.
                case Keys.Right:
                    {
                        if (checkAsTyping)
                            if (tboxContent.Text.Length > 0 && tboxContent.SelectionStart < tboxContent.Text.Length)
                                if (tboxContent.Text[tboxContent.SelectionStart] == ' ')
                                {
                                    forceCheck = true;
                                    SpellCheckAsTextChanged();
                                }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
        
        /// <summary>
        /// Delete is handled on key up, after the character is gone. Ctrl+V resets textLength so
        /// the next check rescans all the text, since a paste can add many words.
        /// </summary>
        private void tboxContent_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    {
                        forceCheck = true;
                        if (checkAsTyping) SpellCheckAsTextChanged();
                        break;
                    }
                case Keys.V:
                    {
                        if (e.Control)
                        {
                            textLength = 0;
                            if (checkAsTyping) SpellCheckAsTextChanged();
                            break;
                        };
                        break;
                    }
            }
        }
        /// <summary>
        /// Backspace arrives here as the '\b' character and forces a recheck of the word at the
        /// caret.
        /// </summary>
        private void tboxContent_KeyPress(object sender, KeyPressEventArgs e)
        {
            char key = e.KeyChar;
            switch(key)
            {
                case '\b':
                    {
                        forceCheck = true;
                        if (checkAsTyping) SpellCheckAsTextChanged();
                        break;
                    }
            }
        }

        /// <summary>
        /// A left click resets textLength, so the check rescans the whole text.
        /// </summary>
        private void tboxContent_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {

                if (checkAsTyping)
                {
                    textLength = 0;
                    SpellCheckAsTextChanged();
                }
            }
        }
        
        /// <summary>
        /// Splits all the text into words and colours each one red or normal by dictionary lookup.
        /// tempPos is the search start passed from word to word through SetColor. The caret is then
        /// restored, text typed there uses _clrCurrent, and textLength is saved for
        /// SpellCheckAsTextChanged.
        /// </summary>
        private void SpellCheckAllText()
        {
            if (!tboxContent.Enabled)
                return;
            if (IsSpellCheckingOn && !checkAsTyping && SpellChecker != null && tboxContent.Text.Length > 0)
            {
                int startPos = tboxContent.SelectionStart;
                int tempPos = 0;
                int pos = -1;
                string[] words = null;
                words = SplitLine(tboxContent.Text);
                if (words != null && words.Length > 0)
                {
                    foreach (string word in words)
                    {
                        if (!SpellChecker.Contains(word.ToLower()))
                        {
                            pos = SetColor(word, ref tempPos, false);
                        }
                        else
                        {
                            pos = SetColor(word, ref tempPos, true);
                        }
                    }
                    tboxContent.SelectionStart = startPos;
                    tboxContent.SelectionLength = 0;
                    if (startPos < tboxContent.TextLength) tboxContent.SelectionColor = _clrCurrent;
                }
                textChanged = false;
                textLength = tboxContent.Text.Length;
            }
        }
        /// <summary>
        /// With textLength 0 the whole text is checked. Otherwise, unless forceCheck is set, it
        /// returns while the caret is inside a word: in "helo wor" with the caret at 8 the last
        /// character 'r' is not a space, so nothing is checked until a space follows. When it
        /// proceeds, it checks just the run around the caret. Any exception is swallowed.
        /// </summary>
        private void SpellCheckAsTextChanged()
        {
            if (IsSpellCheckingOn && checkAsTyping && SpellChecker != null && tboxContent.Enabled)
            {
                try
                {
                    string[] words = null;
                    if (tboxContent.Text.Length > 0 && textChanged)
                    {
                        int startPos = tboxContent.SelectionStart;
                        int tempPos = 0;
                        int pos = -1;
                        if (textLength == 0)
                        {
                            words = SplitLine(tboxContent.Text);
                        }
                        else
                        {
                            if (!forceCheck)
                            {
                                if ((tboxContent.SelectionStart == tboxContent.Text.Length && tboxContent.Text[tboxContent.Text.Length - 1] != ' ') || (tboxContent.SelectionStart < tboxContent.Text.Length && tboxContent.Text[tboxContent.SelectionStart] != ' '))
                                    return;
                            }
                            else
                                forceCheck = false;
                            // changePos stays -1 until a non-empty text change, so no word is
                            // picked before the first edit.
                            if (changePos != -1)
                            {
                                // tempPos receives the start of the run, so SetColor's search
                                // begins at the changed word.
                                words = GetChangedWord(out tempPos, out pos);
                            }
                        }
                        if (words != null && words.Length > 0)
                        {
                            foreach (string word in words)
                            {
                                if (!SpellChecker.Contains(word.ToLower()))
                                {
                                    pos = SetColor(word, ref tempPos, false);
                                }
                                else
                                {
                                    pos = SetColor(word, ref tempPos, true);
                                }
                            }
                            tboxContent.SelectionStart = startPos;
                            tboxContent.SelectionLength = 0;
                            if (startPos < tboxContent.TextLength) tboxContent.SelectionColor = _clrCurrent;
                        }
                        textChanged = false;
                        // Clearing textChanged means later calls do nothing until the text changes
                        // again.
                        textLength = tboxContent.Text.Length;
                    }
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Walks back from the end until a space or tab, prepending each character to word, and
        /// returns the index where that last word starts; for "ab cd" it builds "cd" and returns 3.
        /// word must not be null.
        /// </summary>
        private int GetLastWord(ref string word)
        {
            int i=tboxContent.Text.Length - 1;
            while( i >= 0 && tboxContent.Text[i] != ' ' && tboxContent.Text[i] != '\t')
            {
                if (tboxContent.Text[i] != ' ' && tboxContent.Text[i] != '\t')
                    word = word.Insert(0, tboxContent.Text[i].ToString());
                i--;
            }
            i++;
            return i;
        }

        /// <summary>
        /// Finds the space-delimited run around the caret, returns its first and last index, and
        /// splits it with SplitLine. At the end of the text both indices start one character back,
        /// and a space just before the caret is skipped so the word before it is chosen. Example:
        /// "ab cd" with the caret at 5 starts both at 4, the scan back stops at the space at 2
        /// giving start 3, end stays 4, and the result is "cd".
        /// </summary>
        private string[] GetChangedWord(out int startPos, out int endPos)
        {
            string[] words;
            int pos = tboxContent.SelectionStart;
            endPos = pos;
            startPos = pos;
            if (!(pos < tboxContent.Text.Length))
            {
                endPos -= 1;
                startPos -= 1;
            }
            if (startPos >= 0 && tboxContent.Text[startPos] == ' ')
                startPos -= 1;
            while (startPos >= 0)
            {
                if(tboxContent.Text[startPos]==' ')
                {
                    startPos += 1;
                    break;
                }
                startPos -= 1;
            }
            if (startPos < 0)
                startPos += 1;
            while (endPos < tboxContent.Text.Length)
            {
                if (tboxContent.Text[endPos] == ' ')
                {
                    endPos -= 1;
                    break;
                }
                endPos += 1;
            }
            if (!(endPos < tboxContent.Text.Length))
                endPos -= 1;
            string word = tboxContent.Text.Substring(startPos, endPos - startPos + 1);            
            words = SplitLine(word);
            return words;
        }
        /// <summary>
        /// Overload that starts from a given index and also treats newlines and tabs as word ends;
        /// text of a single character yields that character.
        /// </summary>
        private string[] GetChangedWord(int pos, out int startPos, out int endPos)
        {
            string[] words = new string[2];
            int _startPos, _endPos;
            if (tboxContent.Text.Length == 1)
                _endPos = _startPos = 0;
            else
            {
                _endPos = pos;
                _startPos = pos - 1;
                if (_startPos < 0) _startPos = 0;
                if ((tboxContent.Text[_startPos] == ' ') || tboxContent.Text[_startPos] != '\n' || tboxContent.Text[_startPos] != '\t')
                    _startPos--;
                while ((_startPos >= 0) && (tboxContent.Text[_startPos] != ' ') && tboxContent.Text[_startPos] != '\n' && tboxContent.Text[_startPos] != '\t')
                {
                    _startPos--;
                }
                if (_startPos < 0) _startPos++;
                if (_endPos < 0) _endPos = 0;
                else
                {
                    while (_endPos < tboxContent.Text.Length && tboxContent.Text[_endPos] != ' ' && tboxContent.Text[_endPos] != '\n' && tboxContent.Text[_endPos] != '\t')
                    {
                        _endPos++;
                    }
                    if (_endPos == tboxContent.Text.Length)
                        _endPos--;
                }
            }
            startPos = _startPos; endPos = _endPos;
            string word = tboxContent.Text.Substring(_startPos, _endPos - _startPos + 1); 
            words = SplitLine(word);
            return words;
        }

        /// <summary>
        /// Finds text as a whole word from pos without highlighting it. A misspelt match turns red
        /// and pos moves past it, and a misspelt word that is not found returns 0 with pos set to
        /// its length. For a correct word the background turns white and the colour becomes
        /// _clrCurrent, pos advances by the word's length from its old value, and the result is the
        /// match index or -1.
        /// </summary>
        private int SetColor(string text, ref int pos, bool correct)
        {
            int _pos = -1;
            _pos = tboxContent.Find(text, pos, RichTextBoxFinds.WholeWord | RichTextBoxFinds.NoHighlight);
            if (!correct)
            {
                if (_pos != -1)
                {
                    tboxContent.SelectionStart = _pos ;
                    tboxContent.SelectionLength = text.Length;
                    tboxContent.SelectionColor = Color.Red;
                }
                else
                    _pos = 0;
                pos = _pos + text.Length;
            }
            else
            {
                if (_pos != -1)
                {
                    tboxContent.SelectionStart = _pos;
                    tboxContent.SelectionBackColor = Color.White;
                    tboxContent.SelectionLength = text.Length;
                    tboxContent.SelectionColor = _clrCurrent;
                }
                pos = pos + text.Length;
            }

            return _pos;
        }
        /// <summary>
        /// Replaces each separator in replacedChars with a space and splits on spaces, dropping
        /// empty pieces, so "a,b  c." gives "a", "b" and "c". Tabs are not separators, and empty
        /// input yields an empty array.
        /// </summary>
        private string[] SplitLine(string line)
        {
            for (int i = 0; i < replacedChars.Length; i++)
            {
                line = line.Replace(replacedChars[i], ' ');
            }
            string[] words = line.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            return words;
        }
        #endregion

        /// <summary>
        /// Leaving the box forces a check of the word at the caret, so a word left unfinished is
        /// still checked.
        /// </summary>
        private void tboxContent_Leave(object sender, EventArgs e)
        {
            if (checkAsTyping)
            {
                forceCheck = true;
                SpellCheckAsTextChanged();
            }
        }


    }
}
