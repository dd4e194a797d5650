/*
 * Main window of a two-way dictionary. A combo box picks the English-Vietnamese or
 * Vietnamese-English controller, whose primary index fills the list box, and selecting or typing a
 * term renders its entry as HTML in the embedded browser. Typing in the term box runs an
 * incremental lookup that narrows a window of list rows held in _iStartPos and _iEndPos, while the
 * list's Tag keeps the full index array used by the search, the editor and removal. SearchTerm is
 * the one path that renders an entry, and it skips work when the key equals _strPreFoundKey.
 * Editing and removal run through modal dialogs and refill the list afterwards.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Net.SourceForge.Vietpad.InputMethod;
using PharmacyTermDictionary.Controllers;
using PharmacyTermDictionary.Entities;
using PharmacyTermDictionary.PseudonymItems;

#endregion

namespace PharmacyTermDictionary
{
    // Make a hole for client script
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public partial class DictMainBoundary : Form
    {
        #region Private Members

        /// <summary>
        /// The active dictionary controller. SetDictionary replaces it whenever the combo selection
        /// changes, and every search, edit and removal goes through it.
        /// </summary>
        private DictController _DictControl;
        private TextToSpeechEntity _Speaker;
        /// <summary>
        /// Vietnamese input handler attached to tboxTerm. tboxTerm_KeyPress feeds it keys, and
        /// SetDictionary switches its input method.
        /// </summary>
        private VietKeyHandler _VietKeyHandler;
        /// <summary>
        /// Lower bound of the incremental search window in lboxIndex. In the linear branch it holds
        /// the found row minus one, because ListBox.FindString starts looking after the index it is
        /// given.
        /// </summary>
        private int _iStartPos;
        /// <summary>
        /// Upper bound of the search window. It is reset to the last row after each binary lookup
        /// and by FillItemsToListBox.
        /// </summary>
        private int _iEndPos;
        /// <summary>
        /// Combo index of the dictionary currently loaded. It starts at -1 so the first selection
        /// made during Load always triggers SetDictionary, and it is used to put the combo back
        /// when its selection is cleared.
        /// </summary>
        private int _iPreDictIndexInCombo;
        private bool _bIndexShowed;
        /// <summary>
        /// Term-box text from the previous TextChanged. When a new key extends it, the search
        /// resumes from the current window instead of row 0.
        /// </summary>
        private string _strPreKey;
        /// <summary>
        /// Key whose entry is currently rendered. SearchTerm skips rebuilding the HTML when the
        /// selected key equals it.
        /// </summary>
        private string _strPreFoundKey;
        private Bitmap _bmpSearchCmd;
        private Bitmap _bmpMainMenu;
        /// <summary>
        /// Width of the index panel, saved before the panel is collapsed and used again when it is
        /// restored.
        /// </summary>
        private int splitContainerWidth;
        /// <summary>
        /// Combo labels. Their order matters, because SetDictionary maps index 0 to the English
        /// controller and any other index to the Vietnamese one.
        /// </summary>
        private static string[] Dicts = new string[] { "Từ điển Anh-Việt", "Từ điển Việt-Anh" };

        #endregion

        #region GUI Constructors

        public DictMainBoundary()
        {
            InitializeComponent();
            // These are static settings on VietKeyHandler, set before the handler instance below
            // is created.
            VietKeyHandler.VietModeEnabled = true;
            VietKeyHandler.SmartMark = true;
            _VietKeyHandler = new VietKeyHandler(tboxTerm);
            _Speaker = new TextToSpeechEntity();
            lboxIndex.SelectionMode = SelectionMode.One;
            tboxResultTerm.Text = "";
            // The paths are relative to the current working directory, and a missing file makes
            // the constructor throw.
            _bmpSearchCmd = new Bitmap(@"img/btn_search.png");
            _bmpMainMenu = new Bitmap(@"img/mainmenu.png");
            _iPreDictIndexInCombo = -1;
            mitemShowIndex.Text = "Ẩn chỉ mục";
            _bIndexShowed = true;
            // Back navigation and speech stay disabled until SearchTerm renders a first entry.
            cmdBackToPreEntry.Enabled = false;
            cmdSpeech.Enabled = false;
            SetToolTips();
        }

        #endregion

        #region Override Functions

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Auxillary Functions

        /// <summary>
        /// Asks the controller for the entries matching key and turns them into HTML. It returns an
        /// empty string when the controller returns null, and SearchTerm treats that as nothing to
        /// show.
        /// </summary>
        string SearchAndDisplayHtml(string key)
        {
            string html = string.Empty;
            PrimaryEntryEntity[] primaryIndexItems;
            TermEntity[] terms = _DictControl.SearchTerm(key, out primaryIndexItems);
            if (terms != null)
            {
                html = _DictControl.DisplayContent(terms, primaryIndexItems);
            }
            return html;
        }

        /// <summary>
        /// Replaces the list with the whole index, selects the first row and resets the search
        /// window to all rows. The array is kept in Tag for the binary search, the editor and
        /// removal. Data needs at least one element, since row 0 is selected.
        /// </summary>
        public void FillItemsToListBox(string[] Data)
        {
            lboxIndex.Items.Clear();
            for (int idx = 0; idx < Data.Length; idx++)
                lboxIndex.Items.Add(Data[idx]);
            lboxIndex.SelectedIndex = 0;
            _iStartPos = 0;
            _iEndPos = Data.Length - 1;
            lboxIndex.Tag = Data;
        }

        /// <summary>
        /// Lists Data only from start onward, and leaves the selection, Tag and search window
        /// unchanged.
        /// </summary>
        public void FillItemsToListBox(string[] Data, int start)
        {
            lboxIndex.Items.Clear();
            for (int idx = start; idx < Data.Length; idx++)
                lboxIndex.Items.Add(Data[idx]);
        }

        public void FillItemsToComboBoxDicts()
        {
            cboxLoaiTuDien.Items.Clear();
            foreach (string dict in Dicts)
                cboxLoaiTuDien.Items.Add(dict);
            // Setting the index raises SelectedValueChanged, and that handler loads the first
            // dictionary through SetDictionary.
            cboxLoaiTuDien.SelectedIndex = 0;
            cboxLoaiTuDien.Tag = Dicts;
        }

        void SearchTerm()
        {
            string key = (string)lboxIndex.SelectedItem;
            if (key != _strPreFoundKey)
            {
                string html = SearchAndDisplayHtml(key);
                // An empty result leaves the previous heading and page in place, but the key is
                // still recorded as found.
                if (html != string.Empty)
                {
                    tboxResultTerm.Text = key;
                    wbrowserResult.DocumentText = html;
                }
                _strPreFoundKey = key;
            }
            // With 10 rows, row 0 disables back, row 9 disables next, and any row in between
            // enables both.
            cmdBackToPreEntry.Enabled = (lboxIndex.SelectedIndex <= 0) ? false : true;
            cmdGoToNextEntry.Enabled = (lboxIndex.SelectedIndex >= (lboxIndex.Items.Count - 1)) ? false : true;
            cmdSpeech.Enabled = true;
        }

        bool EnterNewTerm(ref string NewTerm)
        {
            return true;
        }

        void AddNewTerms(string[] NewTerms)
        {
        }

        /// <summary>
        /// Drops the context menu just below the button by anchoring it at the button's bottom-left
        /// corner.
        /// </summary>
        void OpenMainMenu()
        {
            Point p = new Point();
            p.X = 0;
            p.Y = cmdOpenMainMenu.Size.Height;
            cmenuMainMenu.Show(cmdOpenMainMenu, p);
        }

        void ShowIndex(bool Enable)
        {
            if (Enable)
            {
                splitContainer1.Panel1Collapsed = false;
                panelIndexTitle.Visible = false;
            }
            else
            {
                splitContainer1.Panel1Collapsed = true;
                panelIndexTitle.Visible = true;
            }
        }

        /// <summary>
        /// Each button gets its own ToolTip with ShowAlways set, so its tip appears even while the
        /// form is inactive.
        /// </summary>
        void SetToolTips()
        {
            ToolTip tipSearch = new ToolTip();
            tipSearch.ShowAlways = true;
            tipSearch.SetToolTip(cmdSearch, "Tìm kiếm thuật ngữ");
            ToolTip tipModify = new ToolTip();
            tipModify.ShowAlways = true;
            tipModify.SetToolTip(cmdOpenMainMenu, "Chỉnh sửa từ điển");
            ToolTip tipSpeech = new ToolTip();
            tipSpeech.ShowAlways = true;
            tipSpeech.SetToolTip(cmdSpeech, "Phát âm");
            ToolTip tipPreTerm = new ToolTip();
            tipPreTerm.ShowAlways = true;
            tipPreTerm.SetToolTip(cmdBackToPreEntry, "Thuật ngữ trước đó");
            ToolTip tipNextTerm = new ToolTip();
            tipNextTerm.ShowAlways = true;
            tipNextTerm.SetToolTip(cmdGoToNextEntry, "Thuật ngữ tiếp theo");
            ToolTip tipUpdateDict = new ToolTip();
            tipUpdateDict.ShowAlways = true;
            tipUpdateDict.SetToolTip(cmdUpdateDict, "Cập nhật từ điển\r\nThêm thuật ngữ mới hay sửa chữa nội dung của thuật ngữ đã có.");
            ToolTip tipRemoveTerm = new ToolTip();
            tipRemoveTerm.ShowAlways = true;
            tipRemoveTerm.SetToolTip(cmdRemoveTerm, "Xóa thuật ngữ");
        }

        #endregion

        #region Event Handlers

        private void DictMainBoundary_Load(object sender, EventArgs e)
        {
            try
            {
                // Double-buffered user painting reduces flicker when the list and panels redraw.
                this.SetStyle(ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);
                // Initiallize Dictionary
                FillItemsToComboBoxDicts();
                _strPreKey = "";
                _strPreFoundKey = "";
                if (_bmpSearchCmd != null)
                {
                    cmdSearch.Slide = 3;
                    cmdSearch.Image = _bmpSearchCmd;
                }
                if (_bmpMainMenu != null)
                {
                    cmdOpenMainMenu.Slide = 4;
                    cmdOpenMainMenu.Image = _bmpMainMenu;
                    cmdOpenMainMenu.EnumShape = Boundaries.Shape.Round;
                }
                cmdKeepVisual.Slide = 6;
                // The keep-visual box reports its toggled state through this event, which
                // collapses or restores the index panel.
                cmdKeepVisual.OnKeepVisual += new Boundaries.MyVisualBox.KeepVisualProcess(cmdKeepVisual_OnKeepVisual);
                // Exposes this form to scripts in the displayed pages. WebBrowser requires that
                // object to be COM-visible, hence the ComVisible attribute on the class.
                wbrowserResult.ObjectForScripting = this;
                // IntroPage.htm is read from the application's startup folder, unlike the button
                // images, which are read from the working directory.
                wbrowserResult.Navigate(Application.StartupPath + @"/" + "IntroPage.htm");
                tboxTerm.Focus();
            }
            catch
            {
                // Any exception thrown by the setup above, including loading the first dictionary,
                // ends in this generic dialog, and the form stays open.
                Boundaries.MessageBoxDlg panel = new Boundaries.MessageBoxDlg("Lỗi", "Rất tiếc! Không thể khởi tạo được chỉ mục", MessageBoxButtons.OK);
                panel.ShowDialog();
            }
        }

        /// <summary>
        /// Collapses the index to a strip just wide enough for cmdKeepVisual, or restores it to the
        /// saved width. When collapsing, the minimum size is lowered before the distance is set;
        /// when restoring, the distance is set before the minimum is raised. That way
        /// SplitterDistance never falls below Panel1MinSize at any step.
        /// </summary>
        void cmdKeepVisual_OnKeepVisual(bool KeepVisual)
        {
            if (KeepVisual)
            {
                splitContainer1.SplitterDistance = splitContainerWidth;
                splitContainer1.IsSplitterFixed = false;
                splitContainer1.Panel1MinSize = 100;
                splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            }
            else
            {
                // Saved so the next restore returns the panel to the width the user had.
                splitContainerWidth = splitContainer1.Panel1.Width;
                splitContainer1.Panel1MinSize = cmdKeepVisual.Width + 3;
                splitContainer1.SplitterDistance = cmdKeepVisual.Width + 3;
                splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.None;
                splitContainer1.IsSplitterFixed = true;
            }
            ShowIndexControl(KeepVisual);
            _bIndexShowed = KeepVisual;
        }

        /// <summary>
        /// Hides or shows all the index controls at once, swaps in the narrow title panel, and sets
        /// the menu text to the opposite action.
        /// </summary>
        void ShowIndexControl(bool isShow)
        {
            cboxLoaiTuDien.Visible = lboxIndex.Visible = tboxTerm.Visible = cmdOpenMainMenu.Visible = 
                cmdSearch.Visible = cmdUpdateDict.Visible = cmdRemoveTerm.Visible = lblIndex.Visible = lblTerm.Visible = lblTuDien.Visible = isShow;
            panelIndexTitle.Visible = !isShow;
            if (isShow)
            {
                mitemShowIndex.Text = "Ẩn chỉ mục";   
            }
            else
                mitemShowIndex.Text = "Hiện chỉ mục";
        }

        /// <summary>
        /// The list has focus when it is clicked, so the TextChanged raised by copying the term
        /// into the box does not search again.
        /// </summary>
        private void lboxIndex_Click(object sender, EventArgs e)
        {
            SearchTerm();
            if (lboxIndex.SelectedIndex != -1)
                tboxTerm.Text = (string)lboxIndex.SelectedItem;
        }

        /// <summary>
        /// Incremental lookup that moves the list selection to the first row matching the typed
        /// prefix. It is skipped while the list has focus, because list navigation writes into the
        /// term box and must not feed back into a search.
        /// </summary>
        private void tboxTerm_TextChanged(object sender, EventArgs e)
        {
            if (!lboxIndex.Focused)
            {
                // For dictionaries other than English, a linear FindString runs first. iStart
                // stays -1 for the English dictionary, or when nothing matched, and that sends
                // control to the binary search below.
                int iStart = -1;
                // This statement is a solution for LINEAR search when binary search does not work.
                if (_DictControl.GetType() != typeof(EnDictController))
                {
                    string key = tboxTerm.Text;
                    // The linear scan restarts from the top when there was no previous key, the
                    // key is empty, or the key got shorter, since the match may then lie before
                    // the window.
                    if ((_strPreKey == string.Empty) || (key.Length <= _strPreKey.Length) || (key.Length == 0))
                        _iStartPos = -1;
                    // For example, typing "a" finds row 10 and stores _iStartPos 9. Typing "ab"
                    // then searches from row 10 onward, because FindString begins after the given
                    // index.
                    iStart = lboxIndex.FindString(key, _iStartPos);
                    if (iStart != -1)
                    {
                        lboxIndex.SetSelected(iStart, true);
                        lboxIndex.TopIndex = iStart;
                        _strPreKey = key;
                        _iStartPos = iStart - 1;
                    }
                }
                if (iStart == -1)
                {
                    string key = tboxTerm.Text;
                    if (_iStartPos < 0) _iStartPos = 0;
                    int iStar = _iStartPos;
                    int iEnd = _iEndPos;
                    // The window is kept only when the new key extends the previous one as an
                    // ordinal prefix. For "ab" after "a" the search starts at _iStartPos; for "b"
                    // after "a" it starts at 0.
                    int istartPos = (key.Length > _strPreKey.Length && key.StartsWith(_strPreKey, StringComparison.Ordinal)) ? _iStartPos : 0;
                    // Binary Search
                    if (key == string.Empty)
                    {
                        // An empty key selects row 0 and reopens the window to the whole list.
                        istartPos = _iStartPos = 0;
                        _iEndPos = lboxIndex.Items.Count - 1;
                    }
                    else
                    {
                        // Tag holds the full index set by FillItemsToListBox, and the binary
                        // search reads it instead of the list items.
                        string[] data = (string[])lboxIndex.Tag;
                        CompareOptions cmOptions = CompareOptions.IgnoreCase;
                        // The English index is compared ordinally ignoring case, and the others
                        // with culture-aware case-insensitive comparison. RemoveTerm uses the same
                        // pairing.
                        if (_DictControl.GetType() == typeof(EnDictController)) cmOptions = CompareOptions.OrdinalIgnoreCase;
                        MyConvertAndSearchAlgLibrary.BinarySearch(key, data, istartPos, _iEndPos, ref iStar, ref iEnd, cmOptions);
                        // The lower bound left in iStar becomes both the selected row and the
                        // first visible row.
                        _iStartPos = iStar;
                        _iEndPos = lboxIndex.Items.Count - 1;
                    }
                    lboxIndex.TopIndex = _iStartPos;
                    lboxIndex.SelectedIndex = _iStartPos;
                }
                // Recorded on every change, so the next keystroke can tell whether the key grew.
                _strPreKey = tboxTerm.Text;
            }
        }

        private void cmdSearch_Click(object sender, EventArgs e)
        {
            SearchTerm();
        }

        private void tboxTerm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter runs the lookup, and every other key is passed to the Vietnamese input
            // handler.
            if (e.KeyChar == '\r') // Enter
                SearchTerm();
            else
            {
                _VietKeyHandler.OnKeyPress(sender, e);
            }
        }

        private void lboxIndex_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') // Enter
            {
                SearchTerm();
            }
        }

        private void DictMainBoundary_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Releases the button bitmaps loaded in the constructor before the custom buttons are
            // terminated.
            if (_bmpMainMenu != null) _bmpMainMenu.Dispose();
            if (_bmpSearchCmd != null) _bmpSearchCmd.Dispose();
            cmdOpenMainMenu.Terminate();
            cmdSearch.Terminate();
        }

        private void cmdSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') // Enter
            {
                SearchTerm();
            }
        }

        private void DictMainBoundary_MinimumSizeChanged(object sender, EventArgs e)
        {
        }

        private void cmdOpenMainMenu_Click(object sender, EventArgs e)
        {
            OpenMainMenu();
        }

        private void cmdOpenMainMenu_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') // Enter
            {
                OpenMainMenu();
            }
        }

        private void mitemAddNewTerm_Click(object sender, EventArgs e)
        {
            UpdateDict();
        }

       /// <summary>
       /// Opens the term editor modally, passing the current controller, the full index and the
       /// selected term, while this form is hidden. On save, the list is refilled if a term was
       /// added, _strPreFoundKey is cleared so SearchTerm rebuilds the page even for the same key,
       /// and the edited term is selected. On cancel, the page saved at the start is put back.
       /// </summary>
       void UpdateDict()
       {
            string textResult = wbrowserResult.DocumentText;
            if (tboxResultTerm.Text != "")
                wbrowserResult.DocumentText = "";
            Boundaries.AddNewTermBoundary panel = new Boundaries.AddNewTermBoundary();
            panel.WindowState = FormWindowState.Maximized;
            panel.SetDictControl(_DictControl);
            panel.IndexWords = (string[])lboxIndex.Tag;
            panel.SetNewTerm((string)lboxIndex.SelectedItem);
            // The editor receives the combo index of the loaded dictionary: 0 for
            // English-Vietnamese, 1 for Vietnamese-English.
            panel.DictType = _iPreDictIndexInCombo;
            this.Hide();
            panel.ShowDialog();
            if (panel.Saved)
            {
                if (panel.IsAddNewTerm)
                    FillItemsToListBox(panel.IndexWords);
                _strPreFoundKey = "";
                lboxIndex.SelectedItem = panel.GetTerm();
                lboxIndex.TopIndex = lboxIndex.SelectedIndex;
                SearchTerm();
            }            
            else
                if (tboxResultTerm.Text != "")
                    wbrowserResult.DocumentText = textResult;
            panel.Dispose();
            this.Show();
       }

        /// <summary>
        /// Reloads only when the selection differs from the dictionary already loaded, so choosing
        /// the current dictionary again does nothing. A cleared selection is put back to the loaded
        /// one.
        /// </summary>
        private void cboxLoaiTuDien_SelectedValueChanged(object sender, EventArgs e)
        {
            if (cboxLoaiTuDien.SelectedIndex != -1)
            {
                if (cboxLoaiTuDien.SelectedIndex != _iPreDictIndexInCombo)
                {
                    SetDictionary();
                }
            }
            else
                cboxLoaiTuDien.SelectedIndex = _iPreDictIndexInCombo;
        }

        /// <summary>
        /// Builds the controller for the combo selection, switches typing to Telex for the English
        /// dictionary or VNI for the Vietnamese one, and shows or hides speech. It then reads the
        /// primary index and data files and refills the list before recording the loaded index and
        /// the menu check marks.
        /// </summary>
        void SetDictionary()
        {
            if (cboxLoaiTuDien.SelectedIndex == 0)
            {
                _DictControl = new EnDictController();
                VietKeyHandler.InputMethod = InputMethods.Telex;
                cmdSpeech.Visible = true;
                // Speech stays disabled until an entry is rendered.
                cmdSpeech.Enabled = false;
            }
            else
            {
                _DictControl = new VnDictController();
                VietKeyHandler.InputMethod = InputMethods.VNI;
                cmdSpeech.Visible = false;
            }
            string[] index = _DictControl.ReadPrimaryIndex();
            _DictControl.ReadFiles();
            FillItemsToListBox(index);
            _iPreDictIndexInCombo = cboxLoaiTuDien.SelectedIndex;
            mitemEnDict.Checked = (cboxLoaiTuDien.SelectedIndex != 0) ? false : true;
            mitemVnDict.Checked = (cboxLoaiTuDien.SelectedIndex == 1) ? true : false;
        }

        private void cboxLoaiTuDien_Leave(object sender, EventArgs e)
        {
            if (cboxLoaiTuDien.SelectedIndex == -1)
                cboxLoaiTuDien.SelectedIndex = _iPreDictIndexInCombo;
        }

        private void mitemRemoveTerm_Click(object sender, EventArgs e)
        {
            RemoveTerm();
        }

       /// <summary>
       /// After confirmation, removes the selected term through the active controller, which
       /// returns its primary entries or null when nothing was removed. With a non-null result,
       /// entries at the same file positions are also removed from the other dictionary, and all of
       /// them are passed to BackupTermController. Any exception on the way shows one error dialog.
       /// </summary>
       void RemoveTerm()
       {
           if (lboxIndex.SelectedIndex != -1)
           {
               try
               {
                   Boundaries.MessageBoxDlg panel = new Boundaries.MessageBoxDlg(
                       "Thông báo về xóa thuật ngữ",
                       "Bạn có chắc chắn xóa thuật ngữ?",
                       MessageBoxButtons.OKCancel);
                   panel.ShowDialog();
                   DialogResult result = panel.Result;
                   if (result == DialogResult.OK)
                   {
                       // Kept so a nearby row can be reselected once the list is rebuilt.
                       int iSelectedIdx = lboxIndex.SelectedIndex;
                       // Remove terms in a dictionary
                       PrimaryEntryEntity[] primaryIndex = _DictControl.Remove((string)lboxIndex.SelectedItem);
                       // Remove terms in another dictionary
                       string[] index = (string[])lboxIndex.Tag;
                       if (primaryIndex != null)
                       {
                           System.Collections.ArrayList terms = new System.Collections.ArrayList();
                           terms.AddRange(primaryIndex);
                           DictController dict;
                           CompareOptions cmOptions = CompareOptions.OrdinalIgnoreCase;
                           // The other dictionary is the opposite of the active one, while the
                           // index comparison follows the active one: ordinal for English,
                           // culture-aware otherwise.
                           if (_DictControl.GetType() == typeof(EnDictController))
                               dict = new VnDictController();
                           else
                           {
                               dict = new EnDictController();
                               cmOptions = CompareOptions.IgnoreCase;
                           }
                           // Reads SelectedItem before FillItemsToListBox replaces the list and
                           // resets the selection to row 0.
                           MyConvertAndSearchAlgLibrary.Remove(ref index, (string)lboxIndex.SelectedItem, cmOptions);
                           FillItemsToListBox(index);
                           // Keeps the old position in range. Removing row 4 of 5 leaves 4 rows,
                           // so row 3 is selected; removing row 2 keeps row 2, which now holds the
                           // next term.
                           if (iSelectedIdx >= index.Length)
                               iSelectedIdx--;
                           if (iSelectedIdx >= 0)
                           {
                               lboxIndex.SelectedIndex = iSelectedIdx;
                               lboxIndex.TopIndex = iSelectedIdx;
                               SearchTerm();
                           }
                           // Backup old removed terms
                           PrimaryEntryEntity[] removedItems = dict.RemoveByFilePos(primaryIndex);
                           // Entries from the other dictionary are added only when there are some,
                           // so the backup always holds at least the active dictionary's entries.
                           if (removedItems != null && removedItems.Length > 0)
                               terms.AddRange(removedItems);

                           BackupTermController.BackUpRemovedTerm(terms);
                       }
                   }
               }
               catch
               {
                   Boundaries.MessageBoxDlg panel = new Boundaries.MessageBoxDlg("Lỗi",
                       "Không thể xóa được thuật ngữ này!", MessageBoxButtons.OK);
                   panel.ShowDialog();

               }
           }
       }

        /// <summary>
        /// The menu items only change the combo selection, and SelectedValueChanged does the
        /// loading.
        /// </summary>
        private void mitemEnDict_Click(object sender, EventArgs e)
        {
            cboxLoaiTuDien.SelectedIndex = 0;
        }

        private void mitemVnDict_Click(object sender, EventArgs e)
        {
            cboxLoaiTuDien.SelectedIndex = 1;
        }

        private void mitemShowIndex_Click(object sender, EventArgs e)
        {
            // Toggles the index and keeps the keep-visual box's state in step, then applies the
            // same collapse or restore as clicking the box.
            _bIndexShowed = !_bIndexShowed;
            cmdKeepVisual.IsKeepState = _bIndexShowed;
            cmdKeepVisual_OnKeepVisual(_bIndexShowed);
        }

        private void cmdBackToPreEntry_Click(object sender, EventArgs e)
        {
            // This guard, and the one in the next handler, make back and next no-ops at the first
            // and last rows.
            if (lboxIndex.SelectedIndex > 0)
            {
                lboxIndex.SelectedIndex -= 1;
                SearchTerm();
            }
        }

        private void cmdGoToNextEntry_Click(object sender, EventArgs e)
        {
            if (lboxIndex.SelectedIndex < (lboxIndex.Items.Count - 1))
            {
                lboxIndex.SelectedIndex += 1;
                SearchTerm();
            }
        }

        private void mitemUpdateDict_Click(object sender, EventArgs e)
        {
            UpdateDict();
        }

        private void mitemRemove_Click(object sender, EventArgs e)
        {
            RemoveTerm();
        }

        private void cmdUpdateDict_Click(object sender, EventArgs e)
        {
            UpdateDict();
        }

        private void cmdRemoveTerm_Click(object sender, EventArgs e)
        {
            RemoveTerm();
        }

        private void mitemHelp_Click(object sender, EventArgs e)
        {
            Boundaries.HelpBoundary frm = new Boundaries.HelpBoundary();
            frm.Show();
        }

        private void cmdSpeech_Click(object sender, EventArgs e)
        {
            // Speaks the heading of the rendered entry.
            _Speaker.Speech(tboxResultTerm.Text);
        }

        private void DictMainBoundary_Activated(object sender, EventArgs e)
        {
            tboxTerm.Focus();
        }

        /// <summary>
        /// Runs Defragment on a fresh English controller and, on success, reloads whichever
        /// dictionary the combo selects so the list matches the files.
        /// </summary>
        private void mitemDefragment_Click(object sender, EventArgs e)
        {
            EnDictController dict = new EnDictController();
            if (dict.Defragment())
            {
                SetDictionary();
            }
        }

        /// <summary>
        /// The list is owner-drawn. A selected row whose item has focus gets a CornflowerBlue
        /// background with WhiteSmoke text; a selected row without focus gets Lavender with black
        /// text; other rows keep the default background. Indexes outside the item range, such as -1
        /// in an empty list, draw only the background.
        /// </summary>
        private void lboxIndex_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            Brush brushInk = Brushes.Black;
            if (e.Index >= 0 && e.Index < lboxIndex.Items.Count)
            {
                string sText = (string)lboxIndex.Items[e.Index];
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    if ((e.State & DrawItemState.Focus) == DrawItemState.Focus)
                    {
                        e.Graphics.FillRectangle(Brushes.CornflowerBlue, e.Bounds);
                        brushInk = Brushes.WhiteSmoke;
                    }
                    else
                    {
                        e.Graphics.FillRectangle(Brushes.Lavender, e.Bounds);
                    }
                }
                e.Graphics.DrawString(sText, e.Font, brushInk, e.Bounds, StringFormat.GenericDefault);
                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// Copies the row an arrow key moves to into the term box, working it out from the current
        /// selection and clamping at both ends. For example, Down on the last of 10 rows stays at
        /// row 9. The list has focus, so TextChanged does not search.
        /// </summary>
        private void lboxIndex_KeyDown(object sender, KeyEventArgs e)
        {
            int idx = lboxIndex.SelectedIndex;
            switch (e.KeyCode)
            {
                case Keys.Down:
                    idx++;
                    if (idx > (lboxIndex.Items.Count - 1))
                        idx = lboxIndex.Items.Count - 1;
                    tboxTerm.Text = (string)lboxIndex.Items[idx];
                    break;
                case Keys.Up:
                    idx--;
                    if (idx < 0)
                        idx = 0;
                    tboxTerm.Text = (string)lboxIndex.Items[idx];
                    break;
            }
        }

        private void lboxIndex_KeyUp(object sender, KeyEventArgs e)
        {
            // PageUp and PageDown are handled on KeyUp, after the list has already moved its
            // selection, because their target row is not worked out here.
            switch (e.KeyCode)
            {
                case Keys.PageUp:
                case Keys.PageDown:
                    tboxTerm.Text = (string)lboxIndex.SelectedItem;
                    break;
            }
        }

        /// <summary>
        /// Same defragment-and-reload as mitemDefragment_Click, for the Defrag button.
        /// </summary>
        private void cmdDefragment_Click(object sender, EventArgs e)
        {
            EnDictController dict = new EnDictController();
            if (dict.Defragment())
            {
                SetDictionary();
            }
        }

        private void lboxIndex_Enter(object sender, EventArgs e)
        {
        }

        private void lboxIndex_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void cboxLoaiTuDien_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
