/*
 * Edits the dictionary contents of one term in a Windows Forms window. The user types a term into
 * the combo box, which has an incremental index list built from IndexWords. DisplayTerm asks the
 * DictController for matching entries and lays them out in fpanelContents, where each entry takes
 * _iNumOfATermPart consecutive controls; the move, add and remove handlers work on those blocks.
 * Save rebuilds TermEntity objects from the panel, compares them with the values loaded, passes
 * them to the controller's Update, inserts the term into IndexWords and updates the opposite
 * dictionary's index. SetDictControl must run before SetNewTerm, because DisplayTerm and the
 * content builders read _ctrlDict. An optional spell checker loads an embedded word list into a
 * tree, which is shared with the content controls through static fields on ContentItemUC.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Net.SourceForge.Vietpad.InputMethod;
using PharmacyTermDictionary.Controllers;
namespace PharmacyTermDictionary.Boundaries
{
	internal class AddNewTermBoundary : System.Windows.Forms.Form
	{
		/// <summary>
		/// Word set used by checkTerm; null until spell checking is first requested, or taken from
		/// ContentItemUC on load if an earlier window already built it.
		/// </summary>
		private Soldadex.Collections.BinarySearchTree<string> SpellChecker;
		#region private
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Known terms supplied by the caller; they fill the index list once and are searched by
		/// binary search in the TextChanged handler and in Save, so they must be ordered under the
		/// same compare options.
		/// </summary>
		public string[] IndexWords;
		private System.Windows.Forms.ToolStrip tstripTool;
		/// <summary>
		/// Characters that SplitLine turns into spaces before the term is split into words for
		/// spell checking.
		/// </summary>
		private char[] replacedChars = new char[] {'.', ',', ';',':', '>', '<', '!', '~', '+', '/', '*', '=', '|', '\\','/','?', ']', '[','}','{',')','(', '&', '#', '@','!','$','^','&', '\n', '\r', '-'};
		/// <summary>
		/// _alSavedTermEntity holds the entries built from the panel by GetTerms, and is null when
		/// the term box is empty; _alPrimaryEntites holds the result of Update, which is handed to
		/// the opposite controller's UpdateIndex.
		/// </summary>
		ArrayList _alSavedTermEntity,_alPrimaryEntites;
		/// <summary>
		/// Loaded primary entries flagged IsSupporterDefination == 1; the move logic treats the
		/// first Length blocks of the panel as fixed and never moves a block above index Length *
		/// _iNumOfATermPart.
		/// </summary>
		PrimaryEntryEntity[] _aOldPrimaryEntries;
		private DictController _ctrlDict;
		private System.Windows.Forms.Label lblTerm;
		private System.Windows.Forms.ToolStripButton mitemMoveUp;
		private System.Windows.Forms.ToolStripButton mitemMoveDown;
		private System.Windows.Forms.ToolStripButton mitemMoveTop, mitemMoveBottom;
		private System.Windows.Forms.ToolStripButton mitemRemove;
		private MyButtonImage cmdOpenMainMenu;
		private System.Windows.Forms.ContextMenuStrip menuMain;
		private System.Windows.Forms.ToolStripMenuItem mstripAdd;
		private System.Windows.Forms.ToolStripMenuItem mstripRemove;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem mstripSaveAndExit,mstripExitWithoutSave;
		private System.Windows.Forms.ComboBox tboxTerm;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton mitemVietKeyMode;
		private System.Windows.Forms.ToolStripButton mitemVni;
		private System.Windows.Forms.ToolStripButton mitemTelex;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton mitemSave_Close;
		private System.Windows.Forms.ToolStripLabel lblDictName;
		private System.Windows.Forms.ToolTip ttipMainMenu;
		private System.Windows.Forms.ToolStripButton mitemAdd;
		private System.Windows.Forms.FlowLayoutPanel fpanelContents;
		private System.Windows.Forms.Timer LoadingSpellCheckLib_Timer;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton mitemSpellChecking;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel statusText;
		private System.Windows.Forms.ToolStripMenuItem mitemCheckSpellAsTyping;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem mitemTurnOnSpellChecker;
		private System.Windows.Forms.ToolStripMenuItem mitemCheckSpell;
		/// <summary>
		/// Converts typed keys into Vietnamese characters in tboxTerm; it only receives keys other
		/// than Enter and Escape from tboxTerm_KeyPress_1.
		/// </summary>
		private Net.SourceForge.Vietpad.InputMethod.VietKeyHandler _VietKeyHandler;
		private bool _bSpellChecking =false;
		private System.Windows.Forms.ListBox _lboxIndex;
		/// <summary>
		/// Index-list position where the previous prefix search landed; the next search starts from
		/// here when the text only grew.
		/// </summary>
		private int _iCurrentBottomY;
		private int _iStartPos;
		private int _iEndPos;
		/// <summary>
		/// Text used for the previous index search, compared with the new text to decide whether
		/// the search can continue from _iStartPos.
		/// </summary>
		private string _strPreKey;
		/// <summary>
		/// Set by SetNewTerm so that the TextChanged event raised by assigning the text skips the
		/// index search once.
		/// </summary>
		private bool _bFirstLoad;
		/// <summary>
		/// _bSaved and _bExit let the FormClosing handler skip its prompts after SaveAndExit or
		/// exit-without-save has already asked the user.
		/// </summary>
		private bool _bSaved;
		private bool _bExit;
		/// <summary>
		/// While true, every text change moves the index-list selection to the closest entry.
		/// </summary>
		private bool _bAllowShowIndex;
		private bool _bAddNewTerm;
		private int _iDictType;
		/// <summary>
		/// Last term whose contents were displayed; compared with the box text to avoid reloading,
		/// and restored when the index list is dismissed.
		/// </summary>
		private string _strPreTerm;
		/// <summary>
		/// Entries as loaded by DisplayTerm; IsChanged compares against them and Save deletes their
		/// image files.
		/// </summary>
		private TermEntity[] _OldTermValue = null;
		/// <summary>
		/// Number of consecutive panel controls that make up one entry block.
		/// </summary>
		private int _iNumOfATermPart = Setting.TermPart;
		/// <summary>
		/// Set through the UploadImage change callback; while true, IsChanged always reports a
		/// change.
		/// </summary>
		private bool _bChanged = false;
		#endregion
		public AddNewTermBoundary()
		{
			InitializeComponent();
			// VietModeEnabled and InputMethod are set on the VietKeyHandler type, not on an
			// instance; SetDictControl later picks the actual input method.
			VietKeyHandler.VietModeEnabled =true;
			
			_VietKeyHandler = new Net.SourceForge.Vietpad.InputMethod.VietKeyHandler(tboxTerm);
			//Khoi tao cac thuoc tinh voi gia tri mac dinh
			InitProperties();
			//Khoi tao doi tuong quan ly Index
			
			InitIndexListBox();
			InitMenuItem();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the designer layout and wires events. tboxTerm uses the handlers with the _1
		/// suffix. The spell-check timer has a 1 ms interval, so enabling it runs build_dictionary
		/// on a later message-loop tick, after the current click handler returns.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddNewTermBoundary));
			this.tstripTool = new System.Windows.Forms.ToolStrip();
			this.mitemAdd = new System.Windows.Forms.ToolStripButton();
			this.mitemRemove = new System.Windows.Forms.ToolStripButton();
			this.mitemMoveTop = new System.Windows.Forms.ToolStripButton();
			this.mitemMoveUp = new System.Windows.Forms.ToolStripButton();
			this.mitemMoveDown = new System.Windows.Forms.ToolStripButton();
			this.mitemMoveBottom = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.mitemSave_Close = new System.Windows.Forms.ToolStripButton();
			this.tboxTerm = new System.Windows.Forms.ComboBox();
			this.lblTerm = new System.Windows.Forms.Label();
			this.menuMain = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mstripAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.mstripRemove = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mitemTurnOnSpellChecker = new System.Windows.Forms.ToolStripMenuItem();
			this.mitemCheckSpell = new System.Windows.Forms.ToolStripMenuItem();
			this.mitemCheckSpellAsTyping = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.mstripSaveAndExit = new System.Windows.Forms.ToolStripMenuItem();
			this.mstripExitWithoutSave = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.mitemVietKeyMode = new System.Windows.Forms.ToolStripButton();
			this.mitemVni = new System.Windows.Forms.ToolStripButton();
			this.mitemTelex = new System.Windows.Forms.ToolStripButton();
			this.lblDictName = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.mitemSpellChecking = new System.Windows.Forms.ToolStripButton();
			this.ttipMainMenu = new System.Windows.Forms.ToolTip(this.components);
			this.fpanelContents = new System.Windows.Forms.FlowLayoutPanel();
			this.LoadingSpellCheckLib_Timer = new System.Windows.Forms.Timer(this.components);
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.statusText = new System.Windows.Forms.ToolStripStatusLabel();
			this.cmdOpenMainMenu = new MyButtonImage();
			this.tstripTool.SuspendLayout();
			this.menuMain.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// tstripTool
			// 
			this.tstripTool.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.tstripTool.Dock = System.Windows.Forms.DockStyle.Left;
			this.tstripTool.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tstripTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mitemAdd,
				this.mitemRemove,
				this.mitemMoveTop,
				this.mitemMoveUp,
				this.mitemMoveDown,
				this.mitemMoveBottom,
				this.toolStripSeparator2,
				this.mitemSave_Close});
			this.tstripTool.Location = new System.Drawing.Point(0, 25);
			this.tstripTool.Name = "tstripTool";
			this.tstripTool.Size = new System.Drawing.Size(24, 257);
			this.tstripTool.TabIndex = 0;
			this.tstripTool.Text = "toolStrip1";
			// 
			// mitemAdd
			// 
			this.mitemAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mitemAdd.Image = PharmacyTermDictionary.Properties.Resources.@add;
			this.mitemAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mitemAdd.Name = "mitemAdd";
			this.mitemAdd.Size = new System.Drawing.Size(21, 20);
			this.mitemAdd.Text = "Thêm một thành phần nội dung";
			this.mitemAdd.ToolTipText = "Thêm";
			this.mitemAdd.Click += new System.EventHandler(this.mitemAdd_Click);
			// 
			// mitemRemove
			// 
			this.mitemRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mitemRemove.Image = PharmacyTermDictionary.Properties.Resources.@remove;
			this.mitemRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mitemRemove.Name = "mitemRemove";
			this.mitemRemove.Size = new System.Drawing.Size(21, 20);
			this.mitemRemove.Text = "toolStripButton1";
			this.mitemRemove.ToolTipText = "Xóa";
			this.mitemRemove.Click += new System.EventHandler(this.mitemRemove_Click);
			// 
			// mitemMoveTop
			// 
			this.mitemMoveTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mitemMoveTop.Image = PharmacyTermDictionary.Properties.Resources.movetop;
			this.mitemMoveTop.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mitemMoveTop.Name = "mitemMoveTop";
			this.mitemMoveTop.Size = new System.Drawing.Size(21, 20);
			this.mitemMoveTop.Text = "Di chuyển thành phần được chọn lên trên cùng";
			this.mitemMoveTop.ToolTipText = "Di chuyển lên \r\ntrên cùng";
			this.mitemMoveTop.Click += new System.EventHandler(this.mitemMoveTop_Click);
			// 
			// mitemMoveUp
			// 
			this.mitemMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mitemMoveUp.Image = PharmacyTermDictionary.Properties.Resources.moveup;
			this.mitemMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mitemMoveUp.Name = "mitemMoveUp";
			this.mitemMoveUp.Size = new System.Drawing.Size(21, 20);
			this.mitemMoveUp.ToolTipText = "Di chuyển lên";
			this.mitemMoveUp.Click += new System.EventHandler(this.mitemMoveUp_Click);
			// 
			// mitemMoveDown
			// 
			this.mitemMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mitemMoveDown.Image = PharmacyTermDictionary.Properties.Resources.movedown;
			this.mitemMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mitemMoveDown.Name = "mitemMoveDown";
			this.mitemMoveDown.Size = new System.Drawing.Size(21, 20);
			this.mitemMoveDown.ToolTipText = "Di chuyển xuống";
			this.mitemMoveDown.Click += new System.EventHandler(this.mitemMoveDown_Click);
			// 
			// mitemMoveBottom
			// 
			this.mitemMoveBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mitemMoveBottom.Image = PharmacyTermDictionary.Properties.Resources.movebottom;
			this.mitemMoveBottom.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mitemMoveBottom.Name = "mitemMoveBottom";
			this.mitemMoveBottom.Size = new System.Drawing.Size(21, 20);
			this.mitemMoveBottom.Text = "toolStripButton4";
			this.mitemMoveBottom.ToolTipText = "Di chuyển xuống \r\ndưới cùng";
			this.mitemMoveBottom.Click += new System.EventHandler(this.mitemMoveBottom_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(21, 6);
			// 
			// mitemSave_Close
			// 
			this.mitemSave_Close.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mitemSave_Close.Image = PharmacyTermDictionary.Properties.Resources.save_close;
			this.mitemSave_Close.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mitemSave_Close.Name = "mitemSave_Close";
			this.mitemSave_Close.Size = new System.Drawing.Size(21, 20);
			this.mitemSave_Close.Text = "Lưu và thoát";
			this.mitemSave_Close.ToolTipText = "Cập nhật và thoát";
			this.mitemSave_Close.Click += new System.EventHandler(this.mitemSaveClose_Click);
			// 
			// tboxTerm
			// 
			this.tboxTerm.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tboxTerm.BackColor = System.Drawing.Color.MidnightBlue;
			this.tboxTerm.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.tboxTerm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tboxTerm.ForeColor = System.Drawing.Color.GhostWhite;
			this.tboxTerm.FormattingEnabled = true;
			this.tboxTerm.Location = new System.Drawing.Point(95, 27);
			this.tboxTerm.MaxDropDownItems = 10;
			this.tboxTerm.Name = "tboxTerm";
			this.tboxTerm.Size = new System.Drawing.Size(522, 21);
			this.tboxTerm.TabIndex = 0;
			this.tboxTerm.Leave += new System.EventHandler(this.tboxTerm_Leave_1);
			this.tboxTerm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tboxTerm_KeyPress_1);
			this.tboxTerm.TextChanged += new System.EventHandler(this.tboxTerm_TextChanged_1);
			this.tboxTerm.SelectedValueChanged += new System.EventHandler(this.tboxTerm_SelectedValueChanged);
			this.tboxTerm.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tboxTerm_KeyDown);
			// 
			// lblTerm
			// 
			this.lblTerm.AutoSize = true;
			this.lblTerm.Location = new System.Drawing.Point(33, 31);
			this.lblTerm.Name = "lblTerm";
			this.lblTerm.Size = new System.Drawing.Size(62, 13);
			this.lblTerm.TabIndex = 100;
			this.lblTerm.Text = "Thuật ngữ :";
			// 
			// menuMain
			// 
			this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mstripAdd,
				this.mstripRemove,
				this.toolStripSeparator1,
				this.mitemTurnOnSpellChecker,
				this.mitemCheckSpell,
				this.mitemCheckSpellAsTyping,
				this.toolStripSeparator4,
				this.mstripSaveAndExit,
				this.mstripExitWithoutSave});
			this.menuMain.Name = "menuMain";
			this.menuMain.Size = new System.Drawing.Size(246, 170);
			// 
			// mstripAdd
			// 
			this.mstripAdd.Image = PharmacyTermDictionary.Properties.Resources.@add;
			this.mstripAdd.Name = "mstripAdd";
			this.mstripAdd.Size = new System.Drawing.Size(245, 22);
			this.mstripAdd.Text = "Thêm thành phần";
			this.mstripAdd.Click += new System.EventHandler(this.mstripAdd_Click);
			// 
			// mstripRemove
			// 
			this.mstripRemove.Image = PharmacyTermDictionary.Properties.Resources.@remove;
			this.mstripRemove.Name = "mstripRemove";
			this.mstripRemove.Size = new System.Drawing.Size(245, 22);
			this.mstripRemove.Text = "Xóa thành phần";
			this.mstripRemove.Click += new System.EventHandler(this.mstripRemove_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(242, 6);
			// 
			// mitemTurnOnSpellChecker
			// 
			this.mitemTurnOnSpellChecker.Name = "mitemTurnOnSpellChecker";
			this.mitemTurnOnSpellChecker.Size = new System.Drawing.Size(245, 22);
			this.mitemTurnOnSpellChecker.Text = "Mở kiểm tra chính tả tiếng Anh";
			this.mitemTurnOnSpellChecker.ToolTipText = "Mở kiểm tra chính tả tiếng Anh\r\nKhi được chọn thì chương trình sẽ mở các chức năng kiểm tra chính tả\r\nNếu không được chọn, tất cả các chức năng kiểm tra chính tả sẽ bị vô hiệu";
			this.mitemTurnOnSpellChecker.Click += new System.EventHandler(this.mitemTurnOnSpellChecker_Click);
			// 
			// mitemCheckSpell
			// 
			this.mitemCheckSpell.Image = PharmacyTermDictionary.Properties.Resources.spell8;
			this.mitemCheckSpell.Name = "mitemCheckSpell";
			this.mitemCheckSpell.Size = new System.Drawing.Size(245, 22);
			this.mitemCheckSpell.Text = "Kiểm tra chính tả tiếng Anh";
			this.mitemCheckSpell.ToolTipText = "Kiểm tra chính tả tiếng Anh\r\nNhững từ sai chính tả sẽ được thể hiện bằng màu đỏ";
			this.mitemCheckSpell.Click += new System.EventHandler(this.mitemCheckSpell_Click);
			// 
			// mitemCheckSpellAsTyping
			// 
			this.mitemCheckSpellAsTyping.Name = "mitemCheckSpellAsTyping";
			this.mitemCheckSpellAsTyping.Size = new System.Drawing.Size(245, 22);
			this.mitemCheckSpellAsTyping.Text = "Kiểm tra chính tả tiếng Anh khi gõ";
			this.mitemCheckSpellAsTyping.ToolTipText = "Kiểm tra chính tả tiếng Anh khi đang gõ chữ";
			this.mitemCheckSpellAsTyping.Click += new System.EventHandler(this.mitemCheckSpellAsTyping_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(242, 6);
			// 
			// mstripSaveAndExit
			// 
			this.mstripSaveAndExit.Name = "mstripSaveAndExit";
			this.mstripSaveAndExit.Size = new System.Drawing.Size(245, 22);
			this.mstripSaveAndExit.Text = "Cập nhật và thoát";
			this.mstripSaveAndExit.Click += new System.EventHandler(this.mstripSaveAndExit_Click);
			// 
			// mstripExitWithoutSave
			// 
			this.mstripExitWithoutSave.Name = "mstripExitWithoutSave";
			this.mstripExitWithoutSave.Size = new System.Drawing.Size(245, 22);
			this.mstripExitWithoutSave.Text = "Thoát và không lưu";
			this.mstripExitWithoutSave.Click += new System.EventHandler(this.mstripExitWithoutSave_Click);
			// 
			// toolStrip1
			// 
			this.toolStrip1.BackColor = System.Drawing.Color.Lavender;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mitemVietKeyMode,
				this.mitemVni,
				this.mitemTelex,
				this.lblDictName,
				this.toolStripSeparator3,
				this.mitemSpellChecking});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolStrip1.Size = new System.Drawing.Size(651, 25);
			this.toolStrip1.TabIndex = 101;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// mitemVietKeyMode
			// 
			this.mitemVietKeyMode.Image = ((System.Drawing.Image)(resources.GetObject("mitemVietKeyMode.Image")));
			this.mitemVietKeyMode.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mitemVietKeyMode.Name = "mitemVietKeyMode";
			this.mitemVietKeyMode.Size = new System.Drawing.Size(74, 22);
			this.mitemVietKeyMode.Text = "Tiếng Việt";
			this.mitemVietKeyMode.ToolTipText = "Thiết lập nhập chữ tiếng Việt";
			this.mitemVietKeyMode.Click += new System.EventHandler(this.mitemVietKeyMode_Click);
			// 
			// mitemVni
			// 
			this.mitemVni.Image = ((System.Drawing.Image)(resources.GetObject("mitemVni.Image")));
			this.mitemVni.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mitemVni.Name = "mitemVni";
			this.mitemVni.Size = new System.Drawing.Size(41, 22);
			this.mitemVni.Text = "Vni";
			this.mitemVni.ToolTipText = "Kiểu gõ Vni";
			this.mitemVni.Click += new System.EventHandler(this.mitemVni_Click);
			// 
			// mitemTelex
			// 
			this.mitemTelex.Image = ((System.Drawing.Image)(resources.GetObject("mitemTelex.Image")));
			this.mitemTelex.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mitemTelex.Name = "mitemTelex";
			this.mitemTelex.Size = new System.Drawing.Size(53, 22);
			this.mitemTelex.Text = "Telex";
			this.mitemTelex.ToolTipText = "Kiểu gõ Telex";
			this.mitemTelex.Click += new System.EventHandler(this.mitemTelex_Click);
			// 
			// lblDictName
			// 
			this.lblDictName.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.lblDictName.Name = "lblDictName";
			this.lblDictName.Size = new System.Drawing.Size(0, 22);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// mitemSpellChecking
			// 
			this.mitemSpellChecking.Image = PharmacyTermDictionary.Properties.Resources.spell8;
			this.mitemSpellChecking.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mitemSpellChecking.Name = "mitemSpellChecking";
			this.mitemSpellChecking.Size = new System.Drawing.Size(156, 22);
			this.mitemSpellChecking.Text = "Kiểm tra chính tả tiếng Anh";
			this.mitemSpellChecking.ToolTipText = "Kiểm tra chính tả tiếng Anh\r\nNhững từ sai chính tả sẽ được thể hiện bằng màu đỏ";
			this.mitemSpellChecking.Click += new System.EventHandler(this.mitemSpellChecking_Click);
			// 
			// ttipMainMenu
			// 
			this.ttipMainMenu.ShowAlways = true;
			// 
			// fpanelContents
			// 
			this.fpanelContents.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.fpanelContents.Location = new System.Drawing.Point(25, 54);
			this.fpanelContents.Name = "fpanelContents";
			this.fpanelContents.Size = new System.Drawing.Size(626, 205);
			this.fpanelContents.TabIndex = 102;
			// 
			// LoadingSpellCheckLib_Timer
			// 
			this.LoadingSpellCheckLib_Timer.Interval = 1;
			this.LoadingSpellCheckLib_Timer.Tick += new System.EventHandler(this.LoadingSpellCheckLib_Timer_Tick);
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.statusText});
			this.statusStrip.Location = new System.Drawing.Point(24, 260);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(627, 22);
			this.statusStrip.TabIndex = 103;
			this.statusStrip.Text = "statusStrip1";
			// 
			// statusText
			// 
			this.statusText.Name = "statusText";
			this.statusText.Size = new System.Drawing.Size(0, 17);
			// 
			// cmdOpenMainMenu
			// 
			this.cmdOpenMainMenu.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdOpenMainMenu.BackColor = System.Drawing.Color.Transparent;
			this.cmdOpenMainMenu.EnumShape = Shape.None;
			this.cmdOpenMainMenu.Image = null;
			this.cmdOpenMainMenu.Location = new System.Drawing.Point(617, 25);
			this.cmdOpenMainMenu.Name = "cmdOpenMainMenu";
			this.cmdOpenMainMenu.Size = new System.Drawing.Size(22, 22);
			this.cmdOpenMainMenu.Slide = 0;
			this.cmdOpenMainMenu.TabIndex = 2;
			this.ttipMainMenu.SetToolTip(this.cmdOpenMainMenu, "Trình đơn chính");
			this.cmdOpenMainMenu.Click += new System.EventHandler(this.cmdOpenMainMenu_Click);
			this.cmdOpenMainMenu.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmdOpenMainMenu_KeyPress);
			// 
			// AddNewTermBoundary
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Lavender;
			this.ClientSize = new System.Drawing.Size(651, 282);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.fpanelContents);
			this.Controls.Add(this.cmdOpenMainMenu);
			this.Controls.Add(this.tboxTerm);
			this.Controls.Add(this.tstripTool);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.lblTerm);
			this.DoubleBuffered = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(600, 300);
			this.Name = "AddNewTermBoundary";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Snake Dict - PHARMACEUTICAL GLOSSARY OF WHO";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddNewTermBoundary_FormClosing);
			this.ResizeEnd += new System.EventHandler(this.AddNewTermBoundary_ResizeEnd);
			this.Load += new System.EventHandler(this.AddNewTermBoundary_Load);
			this.tstripTool.ResumeLayout(false);
			this.tstripTool.PerformLayout();
			this.menuMain.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// The display style of these buttons serves as their on/off state: ImageAndText shows the
		/// check image, which means selected. Vni starts selected, Vietnamese mode and Telex start
		/// off, and both Vni and Telex stay disabled until Vietnamese mode is turned on.
		/// </summary>
		private void InitMenuItem()
		{
			mitemVietKeyMode.Image =Properties.Resources.check;
			mitemTelex.Image =Properties.Resources.check;
			mitemVni.Image=Properties.Resources.check;
			mitemVietKeyMode.DisplayStyle =mitemTelex.DisplayStyle =ToolStripItemDisplayStyle.Text;
			mitemVni.DisplayStyle =ToolStripItemDisplayStyle.ImageAndText;

			mitemVni.Enabled =mitemTelex.Enabled =false;
		}
		private void InitProperties()
		{
			_bSaved=false;
			_bExit =false;
			_strPreTerm="";
			_strPreKey="";
			_iStartPos=0;
			_iEndPos=0;
			_iDictType=0;
			_OldTermValue =null;
		}
		/// <summary>
		/// Creates the index list as a hidden child of the form with the same width as tboxTerm;
		/// DisplayIndexBox positions it just below the box and shows it.
		/// </summary>
		private void InitIndexListBox()
		{
			//Khoi tao list box chua cac mang hien thi
			_lboxIndex=new ListBox();
			_lboxIndex.Height=210;
			_lboxIndex.Width =tboxTerm.Width;
			_lboxIndex.TabIndex=1;
			_lboxIndex.Anchor=AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
			_lboxIndex.SelectionMode=SelectionMode.One;
			_lboxIndex.KeyPress +=new KeyPressEventHandler(lboxIndex_KeyPress);
			this.Controls.Add(_lboxIndex);
			_lboxIndex.Hide();
		}

		/// <summary>
		/// Enter copies the highlighted index entry into the term box and closes the list.
		/// </summary>
		private void lboxIndex_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar=='\r')
			{
				tboxTerm.Text=(string)_lboxIndex.SelectedItem;
				_lboxIndex.Visible=false;
			}
			else {}
		}
		private void AddNewTermBoundary_Load(object sender, System.EventArgs e)
		{
			//Khởi tạo nút xổ Menu chính
			cmdOpenMainMenu.Slide=4;
			// The relative path is resolved against the process's current directory, not the
			// executable's folder.
			cmdOpenMainMenu.Image=new Bitmap("img/mainmenu.png");
			cmdOpenMainMenu.EnumShape=Shape.Round;
			// Move and remove stay disabled until SetMItemVisible sees a selection.
			mitemMoveTop.Enabled =mitemMoveDown.Enabled =mitemMoveUp.Enabled =mitemMoveBottom.Enabled =mitemRemove.Enabled =mstripRemove.Enabled =false;
			this.SetStyle(
				ControlStyles.UserPaint | 
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer, true);

			fpanelContents.AutoScroll =true;
			fpanelContents.HorizontalScroll.Enabled =false;
			fpanelContents.VerticalScroll.Enabled =true;

			// The spell-check settings are read from static fields on ContentItemUC, so they carry
			// over between instances of this window.
			mitemCheckSpellAsTyping.Checked=ContentItemUC.checkAsTyping;
			if(ContentItemUC.SpellChecker!=null)
			{
				SpellChecker =ContentItemUC.SpellChecker;
				statusText.Text="Sẵn sàng, "+SpellChecker.Count+" Từ trong từ điển kiểm tra chính tả.";
			}
		// set spell checking
			mitemTurnOnSpellChecker.Checked=ContentItemUC.IsSpellCheckingOn;
			//spell mitem
			mitemSpellChecking.Enabled =mitemTurnOnSpellChecker.Checked;

			//check asyoutype menu
			mitemCheckSpellAsTyping.Enabled=mitemTurnOnSpellChecker.Checked;
			mitemSpellChecking.Enabled =mitemTurnOnSpellChecker.Checked;
			
		}
		/// <summary>
		/// Number of whole blocks selected, computed by SetMItemVisible and read by AddANewTerm.
		/// </summary>
		int _iSelectedTerms=0;
		/// <summary>
		/// With a non-empty term and neither flag set, the handler asks Yes/No/Cancel when
		/// IsChanged reports a change. Cancel keeps the window open. Yes saves, and keeps the
		/// window open with an error if saving fails. No closes. The return skips the second
		/// prompt. In every other case without _bExit, the user is asked to confirm with OK/Cancel.
		/// </summary>
		private void AddNewTermBoundary_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			MessageBoxDlg msg;
			// Closing while the index list is open discards the half-typed text, so IsChanged
			// builds entries under the last displayed term.
			if (_lboxIndex.Visible)
			{
				_lboxIndex.Visible =false;
				tboxTerm.Text =_strPreTerm;
			}
		if (tboxTerm.Text !="")
		{
			if (!_bSaved && !_bExit)
			{
				if (IsChanged())
				{
					msg=new MessageBoxDlg("Thông báo lưu dữ liệu", "Bạn có muốn lưu lại?",MessageBoxButtons.YesNoCancel);
					msg.ShowDialog();
					DialogResult result =msg.Result;
				
					if (result==DialogResult.Cancel)
						e.Cancel =true;
					else
						if (result==DialogResult.Yes)
					{
						_bSaved=Save();
						if (!_bSaved)
						{
							e.Cancel =true;
							msg=new MessageBoxDlg("Thông báo lỗi","Không thể lưu trữ được dữ liệu",MessageBoxButtons.OK);
							msg.ShowDialog();
						}
					}
					return;
				}
			}
		}
			if (!_bExit)
			{
				msg=new MessageBoxDlg("Thông báo đóng màn hình", "Bạn thực sự muốn thoát?",MessageBoxButtons.OKCancel);
				msg.ShowDialog();
			DialogResult result;
				result=msg.Result ;
				switch(result)
				{
					case DialogResult.OK:
						break;
					case DialogResult.Cancel:
						e.Cancel =true;
						break;
				}
			}
		}
		/// <summary>
		/// The list is filled only while empty, so IndexWords is copied in once; Tag keeps the same
		/// array for the binary search in tboxTerm_TextChanged_1.
		/// </summary>
		private void DisplayIndexBox()
		{
			if (_lboxIndex.Items.Count==0)
			{
				_lboxIndex.Items.AddRange(IndexWords);
				_lboxIndex.Tag =IndexWords;
			}
			_lboxIndex.Location =new Point(tboxTerm.Location.X, tboxTerm.Location.Y+tboxTerm.Height);
			_lboxIndex.Show();			
			_lboxIndex.BringToFront();
		}
		public bool IsAddNewTerm
		{
			get { return _bAddNewTerm; }
			set { _bAddNewTerm =value;}
		}
		public bool Saved
		{
			get { return _bSaved;}
			set { _bSaved =value;}
		}
		/// <summary>
		/// Selects the key that SearchInSavedArrayList compares: 0 uses the English key, and any
		/// other value uses the Vietnamese key.
		/// </summary>
		public int DictType
		{
			get { return _iDictType;}
			set 
			{
				_iDictType =value;}
		}
		#region Public methods
		public string GetTerm()
		{
			return tboxTerm.Text;
		}
		/// <summary>
		/// The English controller gets no input method, and the Vietnamese buttons stay text-only.
		/// Any other controller gets VNI, which matches Vni being shown as selected by
		/// InitMenuItem, and enables the Vni and Telex buttons. Each call appends to the window
		/// title.
		/// </summary>
		public void SetDictControl(DictController dict)
		{
			_ctrlDict =dict;
			if (_ctrlDict.GetType()==typeof(EnDictController))
			{
				VietKeyHandler.InputMethod =Net.SourceForge.Vietpad.InputMethod.InputMethods.None;
				this.Text +=" - English to Vietnamese";
				lblDictName.Text="Từ điển Anh - Việt";
			}
			
			else
			{
				VietKeyHandler.InputMethod =Net.SourceForge.Vietpad.InputMethod.InputMethods.VNI;
				mitemVietKeyMode.DisplayStyle =ToolStripItemDisplayStyle.ImageAndText;
				mitemTelex.Enabled =mitemVni.Enabled =true;
				this.Text +=" - Vietnamese to English";
				lblDictName.Text="Từ điển Việt - Anh";
			}
		}
		public void SetNewTerm(string newTerm)
		{
			// Assigning Text below raises TextChanged; this flag makes that one event skip opening
			// the index list.
			_bFirstLoad =true;
			tboxTerm.Text =newTerm;
			_strPreTerm =newTerm;
			DisplayTerm();
			_bAllowShowIndex=false;
		}
		#endregion

		/// <summary>
		/// Sizes the control to the primary screen width minus 65 so it spans the panel, then
		/// subscribes it to SetSpellCheckingOn_Event so that turning spell checking on or off
		/// reaches every content control.
		/// </summary>
		private void AddNewVnTrans(ref ContentItemUC ciuc)
		{
			ciuc.SetWidth(Screen.PrimaryScreen.Bounds.Width-65);
			this.fpanelContents.Controls.Add(ciuc);
			this.SetSpellCheckingOn_Event+=new AddNewTermBoundary.SetSpellCheckingOn_Handler(ciuc.SetSpellCheckingOn);
			ciuc.Anchor=AnchorStyles.Top | AnchorStyles.Left |AnchorStyles.Right;
		}
		private void AddNewVnTrans(ref GroupBox group, ref ContentItemUC ciuc)
		{
			group.Controls.Add(ciuc);
			if (group.Controls.Count==0)
			{
				ciuc.Location=new Point(0,0);
				_iCurrentBottomY=ciuc.Height;
			}
			ciuc.Anchor=AnchorStyles.Top | AnchorStyles.Left |AnchorStyles.Right;
		}


		/// <summary>
		/// The first loop steps block by block and stops at the first block that holds a clicked
		/// control; IsBlockClicked marks that whole block selected. The second loop then collects
		/// the indexes of every selected control in panel order. With 5 parts, clicking control 7
		/// selects 5 to 9 and returns 5, 6, 7, 8, 9 if nothing else was selected.
		/// </summary>
		private ArrayList GetIndexOfSelectedItem()
		{
			ArrayList alIndexes=new ArrayList();
			int i;
			
			for(i=0;i<this.fpanelContents.Controls.Count;i+=_iNumOfATermPart)
				if (IsBlockClicked(i)) break;

			for(i=0;i<this.fpanelContents.Controls.Count;i++)
			{
				ContentItemUC uc=(ContentItemUC)this.fpanelContents.Controls[i];
				if (uc.Selected ) alIndexes.Add(i);
			}
			return alIndexes;
		}
		/// <summary>
		/// index must be the start of a block. The block number of the clicked control is (index +
		/// i) / N, and every control of that block becomes selected; with N = 5, index 5 and i = 2
		/// give a = 1, so controls 5 to 9 are selected. The click flag is cleared so the same click
		/// is not handled twice.
		/// </summary>
		public bool IsBlockClicked(int index)
		{
			for(int i=0;i<_iNumOfATermPart && i<fpanelContents.Controls.Count;i++)
			{
				ContentItemUC uc =(ContentItemUC)fpanelContents.Controls[index+i];
				if (uc.Clicked )
				{
					uc.Clicked =false;
					int a=(i+index)/_iNumOfATermPart;
					int maxIndex=(a+1)*_iNumOfATermPart;
					for(int j=a*_iNumOfATermPart;j<maxIndex;j++)
					{
						uc=(ContentItemUC)fpanelContents.Controls[j];
						uc.Selected =true;
					}
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Runs whenever a content control changes selection. Moving is allowed only when one block
		/// at most is selected and the panel holds more than one block. Top and up are disabled
		/// when the selection starts at the first movable slot, which is right after the fixed
		/// blocks or at 0. Down and bottom are disabled when it starts at the last block. For
		/// example, with N = 5, three blocks and one fixed block, the first movable slot is 5 and
		/// the last block starts at 10.
		/// </summary>
		private void SetMItemVisible()
		{
			ArrayList alIndexes=GetIndexOfSelectedItem();
			_iSelectedTerms=alIndexes.Count / _iNumOfATermPart;
			if ((alIndexes.Count==0) ||(alIndexes.Count >_iNumOfATermPart)|| fpanelContents.Controls.Count==_iNumOfATermPart)
			{
				mitemMoveUp.Enabled =mitemMoveDown.Enabled =mitemMoveTop.Enabled =mitemMoveBottom.Enabled=false;
				if (alIndexes.Count==0)
				{
					mitemRemove.Enabled =false;
					mstripRemove.Enabled =false;
				}
				else
				{
					mitemRemove.Enabled =true;
					mstripRemove.Enabled =true;
				}
			}
			else
			{
				int i=(int)alIndexes[0];
				mitemMoveBottom.Enabled =mitemMoveDown.Enabled =mitemMoveTop.Enabled =mitemMoveUp.Enabled =mitemRemove.Enabled =mstripRemove.Enabled =true;
				if ((_aOldPrimaryEntries!=null && i==_aOldPrimaryEntries.Length*_iNumOfATermPart) || (_aOldPrimaryEntries==null && i==0))
					mitemMoveTop.Enabled =mitemMoveUp.Enabled =false;

				int fpanelItems =fpanelContents.Controls.Count/_iNumOfATermPart;
				if (i==(fpanelItems-1)*_iNumOfATermPart) 
					mitemMoveDown.Enabled =mitemMoveBottom.Enabled =false;
			}
		}
		#region Swap Value
		/// <summary>
		/// Exchanges only the two caller references; the order of the panel is unchanged.
		/// </summary>
		private void SwapUControl(ref ContentItemUC i, ref ContentItemUC j)
		{
			ContentItemUC temp =i;
			i =j;
			j=temp;	
		}
		#endregion
		#region MoveTop
		/// <summary>
		/// Puts the control at i in the first slot after the fixed blocks; SetChildIndex shifts the
		/// controls in between down by one.
		/// </summary>
		private void MoveTop(int i)
		{
			int index=0;
			if (_aOldPrimaryEntries!=null && _aOldPrimaryEntries.Length>0) index =_aOldPrimaryEntries.Length*_iNumOfATermPart;
			ContentItemUC ucTemp =(ContentItemUC)this.fpanelContents.Controls[i];
			this.fpanelContents.Controls.SetChildIndex(ucTemp,index);
		}
		#endregion
		#region MoveBottom
		private void MoveBottom(int i)
		{
			ContentItemUC ucTemp =(ContentItemUC)this.fpanelContents.Controls[i];
			this.fpanelContents.Controls.SetChildIndex(ucTemp,this.fpanelContents.Controls.Count-1);
		}
		#endregion
		#region MoveUp
		private void MoveUp(int i)
		{
			int temp=i-1;
			SwapUControlAt(i,temp);
		}
		#endregion
		#region MoveDown
		private void MoveDown(int i)
		{
			int temp=i+1;
			SwapUControlAt(i,temp);
		}
		#endregion
		#region Swap UControlAt
		/// <summary>
		/// Both controls are read before any reordering, because SetChildIndex shifts indexes. For
		/// 0 and 5 with controls A0 to A4 and B0 to B4, the first call gives A1 A2 A3 A4 B0 A0 B1
		/// and so on, and the second gives B0 A1 A2 A3 A4 A0 B1: the two trade places and every
		/// other control keeps its slot.
		/// </summary>
		private void SwapUControlAt(int i,int j)
		{
			ContentItemUC uci=(ContentItemUC)this.fpanelContents.Controls[i];
			ContentItemUC ucj=(ContentItemUC)this.fpanelContents.Controls[j];
			this.fpanelContents.Controls.SetChildIndex(uci,j);
			this.fpanelContents.Controls.SetChildIndex(ucj,i);
		}
		#endregion
		#region MoveTop ArrayList
		/// <summary>
		/// Always moves the control at the last selected index. Each move shifts the rest of the
		/// block down by one, so that index then holds the next earlier part; after N moves the
		/// block sits at the top in its original order.
		/// </summary>
		private void MoveTop(ArrayList al)
		{
			for(int i=0;i<_iNumOfATermPart;i++)
				MoveTop((int)al[al.Count-1]);
		}
		#endregion
		#region MoveBottom
		/// <summary>
		/// Always moves the control at the first selected index to the end; each removal shifts the
		/// next part into that index, so the block ends up last in its original order.
		/// </summary>
		private void MoveBottom(ArrayList al)
		{
			for(int i=1;i<=_iNumOfATermPart;i++)
				MoveBottom((int)al[0]);
		}
		#endregion
		# region MoveDown
		/// <summary>
		/// Swaps each selected control with the one N places later, which exchanges the selected
		/// block with the block below it; this relies on the selection being exactly one block.
		/// </summary>
		private void MoveDown(ArrayList alDef)
		{
			int j=(int)alDef[0]+_iNumOfATermPart;
			int i;
			for(int f=0;f<alDef.Count;f++)
			{
				i=(int)alDef[f];
				SwapUControlAt(i,j);
				j++;
			}
		}
		#endregion
		#region MoveUp
		/// <summary>
		/// Mirror of MoveDown: each selected control is swapped with the one N places earlier.
		/// </summary>
		private void MoveUp(ArrayList alDef)
		{
			int j=(int)alDef[0]-_iNumOfATermPart;
			int i;
			for(int f=0;f<alDef.Count;f++)
			{
				i=(int)alDef[f];
				SwapUControlAt(i,j);
				j++;
			}
		}
		#endregion
		/// <summary>
		/// Opens the context menu directly below the round menu button.
		/// </summary>
		private void OpenMainMenu()
		{
			Point p=new Point();
			p.X =0;
			p.Y =cmdOpenMainMenu.Size.Height;
			menuMain.Show(cmdOpenMainMenu,p);
		}
		#region CreateContentUC
		/// <summary>
		/// Every content control reports selection changes back to SetMItemVisible so the toolbar
		/// stays in step.
		/// </summary>
		private ContentItemUC CreateContentUCWithSingleLine(Bitmap img, string toolTip )
		{
			ContentItemUC uc=new ContentItemUC();
			uc.UCImage =img;
			uc.ToolTip =toolTip;
			uc.SetSelected_Process +=new ContentItemUC.SetItemVisible_ProcessHandler(this.SetMItemVisible);
			return uc;
		}
		private ContentItemUC CreateContentUCWithMultiline(Bitmap img, string toolTip)
		{
			ContentItemUC uc=new ContentItemUC();
			uc.UCImage =img;
			uc.BoxSize =BoxSize.MultiLine;
			uc.ToolTip =toolTip;
			uc.SetSelected_Process +=new ContentItemUC.SetItemVisible_ProcessHandler(this.SetMItemVisible);
			return uc;
		}
		#endregion
		#region AddNewMeaning
		/// <summary>
		/// Tooltip texts by part: 0 for meaning, 1 for English definition, 2 for translated
		/// definition and 3 for reference; the add methods append the language suffix where needed.
		/// </summary>
		private string []_astrToolTip={"Nhập nghĩa thuật ngữ","Nhập định nghĩa thuật ngữ","Dịch định nghĩa thuật ngữ","Nhập tài liệu tham khảo"};
		private void AddNewMeaning()
		{
			string key=_astrToolTip[0];
			// A Vietnamese-to-English dictionary marks the meaning field as English, and any other
			// controller marks it as Vietnamese.
			if (_ctrlDict.GetType()==typeof(VnDictController))
				key+=" (tiếng Anh)";
			else
				key+=" (tiếng Việt)";
			ContentItemUC uc=CreateContentUCWithSingleLine(Properties.Resources.@add,key);
			uc.Type =TermElement.VnMeaning;
			uc.SetForeColor(Color.Orange);
			uc.SetFontBold();
			AddNewVnTrans(ref uc);
		}
		#endregion
		private void AddVnDef()
		{
			string key=_astrToolTip[2];
			if (_ctrlDict.GetType()==typeof(VnDictController))
				key+=" (tiếng Anh)";
			else
				key+=" (tiếng Việt)";
			ContentItemUC uc=CreateContentUCWithMultiline(Properties.Resources.deficon,key);
			uc.Type =TermElement.VnDefTran;
			AddNewVnTrans(ref uc);
		}

		/// <summary>
		/// The image part reports changes through OnChangeImage, which sets _bChanged.
		/// </summary>
		private void AddImg()
		{
			UploadImage uc=new UploadImage();
			uc.SetSelected_Process +=new ContentItemUC.SetItemVisible_ProcessHandler(this.SetMItemVisible);
			uc.OnChangeImage +=new UploadImage.ChangeImage(uploadImage_OnChangeImage);
			this.fpanelContents.Controls.Add(uc);
			uc.Width=Screen.PrimaryScreen.Bounds.Width-65;
			uc.Anchor=AnchorStyles.Top | AnchorStyles.Left |AnchorStyles.Right;
		}
		/// <summary>
		/// Sums the heights of all panel controls without margins or spacing.
		/// </summary>
		private int GetCurrentBottomY()
		{
			int bottom=0;
			for(int i=0;i<fpanelContents.Controls.Count;i++)
			{
				bottom+=fpanelContents.Controls[i].Height;
			}
			return bottom;
		}
		private void uploadImage_OnChangeImage(bool changed)
		{
			_bChanged =changed;
		}
		private void AddEnDef()
		{
			string key=_astrToolTip[1];
			ContentItemUC uc=CreateContentUCWithMultiline(Properties.Resources.trans8,key);
			uc.Type =TermElement.EnDefination;
			AddNewVnTrans(ref uc);
		}
		private void AddRef()
		{
			ContentItemUC uc=CreateContentUCWithMultiline(Properties.Resources._ref,_astrToolTip[3]);
			uc.Type =TermElement.Ref ;
			uc.SetForeColor(Color.Green);
			
			AddNewVnTrans(ref uc);
		}
		/// <summary>
		/// i advances only when nothing is removed, because RemoveAt shifts the next control into
		/// slot i.
		/// </summary>
		private void RemoveContentElements()
		{
			int i=0;
			ContentItemUC uc;
			while (this.fpanelContents.Controls.Count>0 && i<fpanelContents.Controls.Count)
			{
				uc=(ContentItemUC)this.fpanelContents.Controls[i];
				if (uc.Selected)
				{
					this.fpanelContents.Controls.RemoveAt(i);
				}
				else i++;
			}
			mitemRemove.Enabled =mstripRemove.Enabled =mitemMoveBottom.Enabled =mitemMoveDown.Enabled=mitemMoveTop.Enabled =mitemMoveUp.Enabled =false;
			
		}
		private bool ShowMessageBoxBeforeClosing(string content)
		{
			MessageBoxDlg msg=new MessageBoxDlg("Thông báo",content,MessageBoxButtons.YesNo);
			msg.ShowDialog();
			DialogResult result =msg.Result;
			if (result==DialogResult.Yes)
				return true;
			
			return false;
		}
		#region Retrieve Terms
		/// <summary>
		/// Builds one entry per full block. The bound Count - N skips a trailing partial block:
		/// with 12 controls and N = 5, blocks start at 0 and 5, and controls 10 and 11 are ignored.
		/// An empty term leaves the list null.
		/// </summary>
		private void GetTerms()
		{
			_alSavedTermEntity=new ArrayList();
			if (tboxTerm.Text!="")
			{
				
			for(int i=0;i<=this.fpanelContents.Controls.Count-_iNumOfATermPart;i+=_iNumOfATermPart)
				_alSavedTermEntity.Add(GetATerm(this.fpanelContents.Controls,i));
			}
			else _alSavedTermEntity=null;
		}
		/// <summary>
		/// Rounds i down to the start of its block (i = 7 with N = 5 gives 5) and lets the
		/// controller read the block under the current term.
		/// </summary>
		private TermEntity GetATerm(Control.ControlCollection Controls,int i)
		{
			TermEntity t;
			int j=(i/_iNumOfATermPart)*_iNumOfATermPart;
			t=_ctrlDict.BuildTerm(Controls, j, tboxTerm.Text);
				return t;
		}
		#endregion
		/// <summary>
		/// IsChanged also rebuilds _alSavedTermEntity from the panel. When there is no change, or
		/// nothing was built, the method returns true without writing.
		/// </summary>
		private bool Save()
		{
			bool ok=false;
			ok=IsChanged();
			if (!ok)
				return true;
			if (_alSavedTermEntity!=null && _alSavedTermEntity.Count>0 && ok)
			{
				ArrayList alIndex;
				if (_OldTermValue!=null && _OldTermValue.Length>0)
				{
					// For each loaded entry with an image, the method disposes the loaded image
					// before deleting its file under the image folder.
					for(int i=0;i<_OldTermValue.Length;i++)
						if (_OldTermValue[i].ImageName!="")
						{
							if (_OldTermValue[i].DisplayImage!=null )
								_OldTermValue[i].DisplayImage.Dispose();
							FileOperation.DeleteFile(Application.StartupPath +"/"+Setting.ImageDir+"/"+_OldTermValue[i].ImageName);
						}
				}
				this._alPrimaryEntites=_ctrlDict.Update(_aOldPrimaryEntries,_alSavedTermEntity, out alIndex);
				// An empty index list from Update marks this as a newly added term.
				if (alIndex==null || alIndex.Count==0)
					this._bAddNewTerm =true;
				CompareOptions cmpOption=CompareOptions.IgnoreCase;
				if (_ctrlDict.GetType()==typeof(EnDictController))
					cmpOption=CompareOptions.OrdinalIgnoreCase;
				// Returns -1 when the term is already present; otherwise the term is inserted at
				// the sorted position, using ordinal case-insensitive comparison for English and
				// culture case-insensitive comparison otherwise.
				int insertPos=MyConvertAndSearchAlgLibrary.FindPosToInsertIfNotExist(IndexWords,tboxTerm.Text,cmpOption);
				if (insertPos!=-1)
					MyConvertAndSearchAlgLibrary.InsertTo(ref IndexWords,tboxTerm.Text,insertPos);
				if (_ctrlDict.GetType()==typeof(VnDictController))
					((VnDictController)_ctrlDict).WriteWord(IndexWords);
				ok=true;
				DictController ctrlOpposit;
				if ( _ctrlDict.GetType()==typeof(EnDictController))
					ctrlOpposit =new VnDictController();
					else
						ctrlOpposit =new EnDictController();
				// The opposite dictionary's index is updated from the new primary entries, and its
				// result becomes the return value.
				ok=ctrlOpposit.UpdateIndex(this._alPrimaryEntites,alIndex);
					
					
			}
			return ok;
		}
		#region DisplayUC
		/// <summary>
		/// Any image change, a new term without loaded values, or an empty panel all count as a
		/// change; only when both lists are non-empty does the controller's IsTheSame decide.
		/// </summary>
		private bool IsChanged()
		{
			bool change=false;
			GetTerms();
			change =_bChanged	;
			if (_alSavedTermEntity!=null && _alSavedTermEntity.Count>0 && _OldTermValue!=null && _OldTermValue.Length>0 && _bChanged==false)
			{
				ArrayList alSortedOldTermValues=new ArrayList();
				alSortedOldTermValues.AddRange(_OldTermValue);
				change=!_ctrlDict.IsTheSame(_alSavedTermEntity,alSortedOldTermValues);
			}
			else
				change=true;
			return change;
		}
		
		/// <summary>
		/// Rebuilds the panel from the controller's search. aTerms and apee are parallel, and each
		/// entry supplies its own controls; isVn is 0 for the Vietnamese controller and 1
		/// otherwise. A term with no match gets one blank block and no fixed blocks. The loaded
		/// entries become the baseline for IsChanged.
		/// </summary>
		public void DisplayTerm()
		{
			PrimaryEntryEntity[] apee;
			TermEntity[] aTerms=_ctrlDict.SearchTerm(tboxTerm.Text, out apee);
			ArrayList altemp=new ArrayList();
			fpanelContents.Controls.Clear();
			if (aTerms!=null)
			{
				byte isVn=1;
				
				if (_ctrlDict.GetType()==typeof(VnDictController))
					isVn=0;
				for(int i=0;i<aTerms.Length;i++)
				{
					altemp.AddRange(aTerms[i].DisplayContentByControls(isVn, apee[i].IsSupporterDefination,
						new ContentItemUC.SetItemVisible_ProcessHandler(this.SetMItemVisible),
						new UploadImage.ChangeImage(this.uploadImage_OnChangeImage)));
					
				}
				for(int i=0;i<altemp.Count;i++)
				{
					ContentItemUC ucTemp=(ContentItemUC)altemp[i];
					AddNewVnTrans(ref ucTemp);
				}
				GetSupportedPrimaryEntries(apee);
			}
			else
			{
				AddANewTerm();
				_aOldPrimaryEntries=null;
			}
			_OldTermValue=aTerms;
			mitemRemove.Enabled =mitemMoveBottom.Enabled =mitemMoveDown.Enabled=mitemMoveTop.Enabled =mitemMoveUp.Enabled =mstripRemove.Enabled=false;

		}
		#endregion

		/// <summary>
		/// Keeps the entries flagged 1; their count sets how many leading blocks the move logic
		/// leaves in place.
		/// </summary>
		private void GetSupportedPrimaryEntries(PrimaryEntryEntity[] apee)
		{
			ArrayList tempPrimaryEntitiesSorted=new ArrayList();
			for(int i=0;i<apee.Length;i++)
			{
				if (apee[i].IsSupporterDefination ==1) tempPrimaryEntitiesSorted.Add(apee[i]);
			}
			_aOldPrimaryEntries=new PrimaryEntryEntity[tempPrimaryEntitiesSorted.Count];
			for(int i=0;i<_aOldPrimaryEntries.Length;i++)
				_aOldPrimaryEntries[i]=(PrimaryEntryEntity)tempPrimaryEntitiesSorted[i];
		}


		/// <summary>
		/// Scans for the first entry whose key equals key, ignoring case, then collects it and the
		/// entries after it until one differs. The method returns null when nothing matches or
		/// nothing has been built yet.
		/// </summary>
		public TermEntity[] SearchInSavedArrayList(string key)
		{
			TermEntity[] aTerms=null;
			ArrayList al=new ArrayList();
			bool found=false;
			if (_alSavedTermEntity!=null)
			{
				for(int i=0;i<_alSavedTermEntity.Count && found==false;i++)
				{
					TermEntity t=(TermEntity)_alSavedTermEntity[i];
					string term;
					if (_iDictType==0)
						term=t.Keys[Setting.ENGLISH_INDEX];
					else
						term=t.Keys[Setting.VIETNAMESE_INDEX];
					int result=String.Compare(term,key,true);
					if (result==0)
					{
						
						for(int j=i+1;result==0;j++)
						{
							al.Add(t);
							if (j>=_alSavedTermEntity.Count) break;
							t=(TermEntity)_alSavedTermEntity[j];
							result=String.Compare( t.Keys[_iDictType],key,true);
						}
						found=true;
					}
				
				}
				if (al.Count>0)
				{
					aTerms=new TermEntity[al.Count];
					for(int i=0;i<al.Count;i++)
						aTerms[i]=(TermEntity)al[i];
				}
			}
			
			return aTerms;
		}

		/// <summary>
		/// After a move to the top, the block sits at the first movable slot, so top and up are
		/// disabled.
		/// </summary>
		private void mitemMoveTop_Click(object sender, System.EventArgs e)
		{
			ArrayList alIndexes=GetIndexOfSelectedItem();
			MoveTop(alIndexes);
			mitemMoveDown.Enabled =mitemMoveBottom.Enabled =true;
			mitemMoveUp.Enabled =mitemMoveTop.Enabled =false;
		}

		private void mitemMoveUp_Click(object sender, System.EventArgs e)
		{
			ArrayList alIndexes=GetIndexOfSelectedItem();
			MoveUp(alIndexes);
			// alIndexes holds positions from before the move. A block that was one slot below the
			// first movable position, for example 5 with N = 5 and no fixed blocks, now sits at
			// that position.
			int i=(int)alIndexes[0];
			if ((_aOldPrimaryEntries==null && i==_iNumOfATermPart) || (_aOldPrimaryEntries!=null && i==(_aOldPrimaryEntries.Length+1)*_iNumOfATermPart))
				mitemMoveUp.Enabled =mitemMoveTop.Enabled =false;
			mitemMoveDown.Enabled =mitemMoveBottom.Enabled =true;
		}

		private void mitemMoveDown_Click(object sender, System.EventArgs e)
		{
			ArrayList alIndexes=GetIndexOfSelectedItem();
			MoveDown(alIndexes);
			// A block that was at (blocks - 2) * N before the move is now the last block; with
			// three blocks and N = 5, a block at 5 moves to 10.
			int i=(int)alIndexes[0];
			int fpanelItems =fpanelContents.Controls.Count/_iNumOfATermPart;
			if (i==(fpanelItems-2)*_iNumOfATermPart)
				mitemMoveDown.Enabled =mitemMoveBottom.Enabled =false;
			mitemMoveTop.Enabled =mitemMoveUp.Enabled =true;
		}

		private void mitemMoveBottom_Click(object sender, System.EventArgs e)
		{
			ArrayList alIndexes=GetIndexOfSelectedItem();
			MoveBottom(alIndexes);
			mitemMoveDown.Enabled =mitemMoveBottom.Enabled =false;
			mitemMoveUp.Enabled =mitemMoveTop.Enabled =true;
		}

		/// <summary>
		/// If removal empties the panel, a blank block is added so the term always has one block to
		/// edit.
		/// </summary>
		private void mitemRemove_Click(object sender, System.EventArgs e)
		{
			RemoveContentElements();
			((ToolStripButton)sender).Enabled =false;
			mstripRemove.Enabled =false;
			if (fpanelContents.Controls.Count==0)
				AddANewTerm();
		}

		private void cmdOpenMainMenu_Click(object sender, System.EventArgs e)
		{
			OpenMainMenu();
		}

		private void cmdOpenMainMenu_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar=='\r')
			{
				OpenMainMenu();
			}
		}

		private void mstripRemove_Click(object sender, System.EventArgs e)
		{
			RemoveContentElements();
			((ToolStripMenuItem)sender).Enabled =false;
			mitemRemove.Enabled =false;
			if (fpanelContents.Controls.Count==0)
				AddANewTerm();
		}

		private void mstripSaveAndExit_Click(object sender, System.EventArgs e)
		{
			SaveAndExit();
		}

		/// <summary>
		/// An empty term closes at once, and FormClosing still asks for confirmation because _bExit
		/// is false. On success both flags are set so FormClosing asks nothing; on failure an error
		/// is shown and the window stays open.
		/// </summary>
		private void SaveAndExit()
		{
			if (tboxTerm.Text!="")
			{
				string content="Lưu dữ liệu và thoát?";
				bool yes=ShowMessageBoxBeforeClosing(content);
				if (yes)
				{
					if (Save())
					{
						_bSaved=true;
						_bExit=true;
						this.Close();
					}
					else
					{
						MessageBoxDlg msg=new MessageBoxDlg("Thông báo lỗi","Không thể lưu trữ được dữ liệu",MessageBoxButtons.YesNo);
						msg.ShowDialog();
					}
				}
			}
			else this.Close();
		}

		/// <summary>
		/// Setting _bExit makes FormClosing close without any further prompt.
		/// </summary>
		private void mstripExitWithoutSave_Click(object sender, System.EventArgs e)
		{
			if (tboxTerm.Text!="")
			{
				string content="Thoát và không lưu?";
				bool yes=ShowMessageBoxBeforeClosing(content);
				if (yes)
				{
					_bSaved=false;
					_bExit=true;
					this.Close();
				}
			}
			else this.Close();
		}

		private void mitemAdd_Click(object sender, System.EventArgs e)
		{
			AddANewTerm();
		}

		private void mstripAdd_Click(object sender, System.EventArgs e)
		{
			AddANewTerm();
		}

		/// <summary>
		/// Adds one block in fixed order: meaning, English definition, image, translated
		/// definition, reference.
		/// </summary>
		private void AddANewTerm()
		{
			AddNewMeaning();
			AddEnDef();
			AddImg();
			AddVnDef();
			AddRef();
			// When one block was selected, a new block now lies below it, so moving down becomes
			// possible again.
			if (mitemRemove.Enabled && _iSelectedTerms==1)
				mitemMoveDown.Enabled =mitemMoveBottom.Enabled =true;
		}
		
		private void tboxTerm_Leave(object sender, System.EventArgs e)
		{
			
			
		}

		private void cậpNhậtToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			
		}

		private void tboxTerm_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void tboxTerm_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar=='\r')
			{
				
				if ( tboxTerm.Text!=_strPreTerm)
					DisplayTerm();
				_strPreTerm=tboxTerm.Text;
				_lboxIndex.Visible =false;
			}
			
			
		}

		private void AddNewTermBoundary_ResizeEnd(object sender, EventArgs e)
		{
		
		}

		/// <summary>
		/// Enter accepts the highlighted index entry only if the typed text is a prefix of some
		/// entry, then either clears the panel and disables saving for an empty term, or enables
		/// saving and reloads when the term differs from the last one displayed. Escape closes the
		/// list and stops tracking. Only other keys reach the Vietnamese key handler.
		/// </summary>
		private void tboxTerm_KeyPress_1(object sender, KeyPressEventArgs e)
		{
			switch (e.KeyChar)
			{
				case '\r':
					if (_lboxIndex.Visible )
					{
						if (_lboxIndex.FindString (tboxTerm.Text)!=-1 )
						tboxTerm.Text =(string)_lboxIndex.SelectedItem;
						_lboxIndex.Visible =false;
					}
					if ( tboxTerm.Text=="")
					{
						this.fpanelContents.Controls.Clear();
						mstripSaveAndExit.Enabled =mitemSave_Close.Enabled =false;
						_strPreTerm=tboxTerm.Text;
					}
					else
					{
						mstripAdd.Enabled =mitemAdd.Enabled =mstripSaveAndExit.Enabled =mitemSave_Close.Enabled =true;
						
						if (tboxTerm.Text!=_strPreTerm)
						{
							_strPreTerm=tboxTerm.Text;
							DisplayTerm();
						}
						tboxTerm.DropDownStyle=ComboBoxStyle.DropDown;
						_lboxIndex.Visible =false;
					}
					break;
				case '\u001B':
					tboxTerm.DropDownStyle=ComboBoxStyle.DropDown;
					_bAllowShowIndex=false;
					_lboxIndex.Visible =false;
					break;
				default:
					_VietKeyHandler.OnKeyPress(sender,e);
					break;

			}
		}
		/// <summary>
		/// Starts false and is set when the box is emptied; the next single-character text then
		/// opens the index list again.
		/// </summary>
		bool _bRestartTyping;
		/// <summary>
		/// For non-English controllers, the prefix search first tries ListBox.FindString from
		/// _iStartPos, which restarts at -1 (the beginning) when the text shrank or there is no
		/// previous key. A hit leaves _iStartPos one before it, so typing "abc" after "ab" matched
		/// entry 40 searches from 39. Without a hit, or for English, the method falls back to a
		/// binary search over the Tag array, from 0 or from the previous position when the new text
		/// extends the old one.
		/// </summary>
		private void tboxTerm_TextChanged_1(object sender, System.EventArgs e)
		{

			if (!_bFirstLoad )
			{
				if (tboxTerm.Text ==""  )
				{
					_lboxIndex.Visible =false;
					_bAllowShowIndex=false;
					_bRestartTyping=true;
					tboxTerm.ForeColor =System.Drawing.Color.White;
				}
				if (tboxTerm.Text.Length==1 && !_lboxIndex.Visible && _bRestartTyping)
				{
					DisplayIndexBox();
					_bAllowShowIndex=true;
					_bRestartTyping=false;
				}
				if (_bAllowShowIndex )
				{
					int iFindIndex=-1;
					
					string newValue=tboxTerm.Text;
					if (_ctrlDict.GetType()!=typeof(EnDictController))
					{
						if (_strPreKey=="" || newValue.Length<=_strPreKey.Length || newValue.Length==0)
							_iStartPos=-1;
						iFindIndex =_lboxIndex.FindString(newValue, _iStartPos );
						if (iFindIndex!=-1) 
						{
							_lboxIndex.SetSelected(iFindIndex,true);
							_lboxIndex.TopIndex =iFindIndex;
							_iStartPos=iFindIndex-1;
						}
					}
					if (iFindIndex==-1)
					{
						if (_iStartPos<0) _iStartPos=0;
						int i=_iStartPos;
						int j=_iEndPos;
						int iFrom;
						
						if (newValue.Length<=_strPreKey.Length || !newValue.StartsWith(_strPreKey, StringComparison.Ordinal))
							iFrom=0;
						else
							iFrom=_iStartPos;
						
						if (newValue=="")
							_iStartPos=0;
						else
						{
							string[] s=(string[])_lboxIndex.Tag;
							CompareOptions cmpOption=CompareOptions.IgnoreCase;
							if (_ctrlDict.GetType()==typeof(EnDictController))
								cmpOption=CompareOptions.OrdinalIgnoreCase;
							MyConvertAndSearchAlgLibrary.BinarySearch(newValue, s, iFrom, _lboxIndex.Items.Count-1, ref i, ref j, cmpOption);
							_iStartPos=i;
						}
						_lboxIndex.SetSelected(_iStartPos,true);
						_lboxIndex.TopIndex =_iStartPos;
					}
					_strPreKey=newValue;
				}
			}
			else _bFirstLoad=false;
		}
				

		private void tboxTerm_SelectedValueChanged(object sender, System.EventArgs e)
		{
		}
		


		/// <summary>
		/// Leaving while the list is open discards the typed text. Otherwise a changed non-empty
		/// term is loaded, and the save commands follow whether the box is empty.
		/// </summary>
		private void tboxTerm_Leave_1(object sender, System.EventArgs e)
		{
			if (_lboxIndex.Visible )
			{
				tboxTerm.Text=_strPreTerm;
				_bAllowShowIndex=false;
				_lboxIndex.Visible =false;	
			}
			if (tboxTerm.Text!="" && tboxTerm.Text!=_strPreTerm)
			{
				DisplayTerm();
				_strPreTerm=tboxTerm.Text;
			}

			if ( tboxTerm.Text=="")
			{
				this.fpanelContents.Controls.Clear();
				mstripSaveAndExit.Enabled =mitemSave_Close.Enabled =false;
			}
			else
			{
				mstripSaveAndExit.Enabled =true;
				mitemSave_Close.Enabled =true;
			}
		}

		/// <summary>
		/// Up and Down move the index selection while the focus stays in the term box, clamped at
		/// both ends.
		/// </summary>
		private void tboxTerm_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode )
			{
				case Keys.Up:
				case Keys.Down:
					if (this._lboxIndex.Visible )
						if (_lboxIndex.SelectedIndex !=-1)
							if (e.KeyCode ==Keys.Down)
							{
								if (_lboxIndex.SelectedIndex<_lboxIndex.Items.Count-1)
									_lboxIndex.SelectedIndex +=1;
							}
							else
								if (_lboxIndex.SelectedIndex>0)
								_lboxIndex.SelectedIndex -=1;
					break;			
			}
		}

		/// <summary>
		/// Turning Vietnamese mode on restores whichever of Vni or Telex shows its check; turning
		/// it off sets no input method and disables both buttons.
		/// </summary>
		private void mitemVietKeyMode_Click(object sender, System.EventArgs e)
		{
			if (mitemVietKeyMode.DisplayStyle==ToolStripItemDisplayStyle.Text)
			{
				if (this.mitemVni.DisplayStyle ==ToolStripItemDisplayStyle.ImageAndText )
					Net.SourceForge.Vietpad.InputMethod.VietKeyHandler.InputMethod =Net.SourceForge.Vietpad.InputMethod.InputMethods.VNI;
				else
					Net.SourceForge.Vietpad.InputMethod.VietKeyHandler.InputMethod =Net.SourceForge.Vietpad.InputMethod.InputMethods.Telex;

				this.mitemVni.Enabled =this.mitemTelex.Enabled =true;
				mitemVietKeyMode.DisplayStyle =ToolStripItemDisplayStyle.ImageAndText;
			}
			else
			{
				Net.SourceForge.Vietpad.InputMethod.VietKeyHandler.InputMethod =Net.SourceForge.Vietpad.InputMethod.InputMethods.None;
				this.mitemVni.Enabled =this.mitemTelex.Enabled =false;
				mitemVietKeyMode.DisplayStyle =ToolStripItemDisplayStyle.Text;
			}
		}




		/// <summary>
		/// Vni and Telex behave as a pair: clicking the active Vni switches to Telex, and clicking
		/// an inactive Vni switches to VNI.
		/// </summary>
		private void mitemVni_Click(object sender, System.EventArgs e)
		{
			
			if (mitemVni.DisplayStyle==ToolStripItemDisplayStyle.ImageAndText)
			{
				Net.SourceForge.Vietpad.InputMethod.VietKeyHandler.InputMethod =Net.SourceForge.Vietpad.InputMethod.InputMethods.Telex;
				mitemTelex.DisplayStyle =ToolStripItemDisplayStyle.ImageAndText;
				mitemVni.DisplayStyle =ToolStripItemDisplayStyle.Text;
			}
			else
			{
				Net.SourceForge.Vietpad.InputMethod.VietKeyHandler.InputMethod =Net.SourceForge.Vietpad.InputMethod.InputMethods.VNI;
				mitemVni.DisplayStyle =ToolStripItemDisplayStyle.ImageAndText;
				mitemTelex.DisplayStyle =ToolStripItemDisplayStyle.Text;
			}
		}

		private void mitemTelex_Click(object sender, System.EventArgs e)
		{
			if (mitemTelex.DisplayStyle==ToolStripItemDisplayStyle.ImageAndText)
			{
				Net.SourceForge.Vietpad.InputMethod.VietKeyHandler.InputMethod =Net.SourceForge.Vietpad.InputMethod.InputMethods.VNI;
				mitemVni.DisplayStyle =ToolStripItemDisplayStyle.ImageAndText;
				mitemTelex.DisplayStyle =ToolStripItemDisplayStyle.Text;
			}
			else
			{
				Net.SourceForge.Vietpad.InputMethod.VietKeyHandler.InputMethod =Net.SourceForge.Vietpad.InputMethod.InputMethods.Telex;
				
					mitemTelex.DisplayStyle =ToolStripItemDisplayStyle.ImageAndText;
				mitemVni.DisplayStyle =ToolStripItemDisplayStyle.Text;
			}
		}

		private void mitemSaveClose_Click(object sender, EventArgs e)
		{
			SaveAndExit();
		}

		/// <summary>
		/// The timer is disabled first, so loading runs only once.
		/// </summary>
		private void LoadingSpellCheckLib_Timer_Tick(object sender, System.EventArgs e)
		{
			LoadingSpellCheckLib_Timer.Enabled =false;
			build_dictionary();
		}


		/// <summary>
		/// Reads the embedded word list line by line into an array with fixed room for 128580
		/// lines, then inserts the words level by level: middle positions first, then the ones
		/// between them. A position already used at a coarser step is skipped through i %
		/// old_set_of_data. With 8 words, the insertion order is indexes 3, 1, 5, then 0, 2, 4, 6.
		/// The finished tree is then published to ContentItemUC, the term is checked, and spell
		/// checking is turned on for all content controls.
		/// </summary>
		private void build_dictionary()
		{
			String wrd;
			String[] dic=new String[128580];
			int dic_cnt=0;
			Assembly assem=Assembly.GetExecutingAssembly();
			Stream s=assem.GetManifestResourceStream("PharmacyTermDictionary.Resources.dictionary.dic");
			if (s!=null)
			{
				StreamReader reader=new StreamReader(s);
				while ((wrd=reader.ReadLine())!=null)
				{
					dic[dic_cnt]=wrd;
					dic_cnt+=1;
				}
				reader.Close();
				s.Close ();
				int old_set_of_data=dic_cnt;
				int half=dic_cnt/2;
				while(half>=1)
				{
					for(int i=(half);i<=dic_cnt;i+=(half))
					{
						if((i%old_set_of_data)==0)
							continue;
						SpellChecker.Add(dic[i-1]);
					}
					statusText.Text="Vui lòng chờ trong khi xây dựng từ điển kiểm tra chính tả: "+SpellChecker.Count+" Từ.";
					this.Refresh();
					old_set_of_data=half;
					half = half / 2;
				}
				statusText.Text="Sẵn sàng, "+dic_cnt+" Từ trong từ điển kiểm tra chính tả.";
				System.Array.Clear(dic,0,dic_cnt-1);
				ContentItemUC.SpellChecker =this.SpellChecker;
				checkTerm();
				ContentItemUC.IsSpellCheckingOn=true;
				if (SetSpellCheckingOn_Event!=null) SetSpellCheckingOn_Event(true);
			}
			else
				statusText.Text="Xin lỗi, không thể tạo được từ điển kiểm tra chính tả!";

		}
		
		#region events
		/// <summary>
		/// Raised with the new spell-checking state; every content control added through
		/// AddNewVnTrans subscribes to it.
		/// </summary>
		public delegate void SetSpellCheckingOn_Handler(bool isOn);
		public event AddNewTermBoundary.SetSpellCheckingOn_Handler SetSpellCheckingOn_Event;
		#endregion
		private void mitemSpellChecking_Click(object sender, System.EventArgs e)
		{
			// Passes the button's Selected state as the on/off value.
			SpellCheckAllText(mitemSpellChecking.Selected);
		}
		/// <summary>
		/// On the first call the method creates an empty tree and starts the timer;
		/// build_dictionary then turns checking on, so isOn is not used in that path. Later calls
		/// check the term and broadcast isOn immediately.
		/// </summary>
		private void SpellCheckAllText(bool isOn )
		{
			
			if (SpellChecker==null)
			{
				
				SpellChecker=new Soldadex.Collections.BinarySearchTree<string>();
				LoadingSpellCheckLib_Timer.Enabled =true;
			}	
			else
			{
				checkTerm();
				ContentItemUC.IsSpellCheckingOn=isOn;
				if (SetSpellCheckingOn_Event!=null)
					SetSpellCheckingOn_Event(isOn);
			}
			
		}
		/// <summary>
		/// For example, "beta-lactam (oral)" becomes beta, lactam and oral.
		/// </summary>
		private string[] SplitLine( string line )
		{
			// Replace the special characters with spaces
			for ( int i = 0; i < replacedChars.Length; ++i )
			{
				line = line.Replace( replacedChars[ i ], ' ' );
			}
			return line.Split( new string[] {" "}, StringSplitOptions.RemoveEmptyEntries );
		}
		/// <summary>
		/// Colours the term red at the first word whose lower-case form is not in the tree, and
		/// white when all words are found. The method returns false without changing the colour
		/// when there is no tree or the text is empty.
		/// </summary>
		private bool checkTerm()
		{
			if (this.SpellChecker!=null)
			{
				string mi_text=tboxTerm.Text;
				if(mi_text!="")
				{
					string[] strWords = SplitLine(mi_text);
					for(int i = 0 ; i < strWords.Length ; i++)
					{
						if(this.SpellChecker.Contains(strWords[i].ToLower())==false)
						{
							tboxTerm.ForeColor=Color.Red;
							return false;
						}
					}
					tboxTerm.ForeColor=Color.White;
					return true;
				}
			}
			return false;
		}

		private void mitemCheckSpellAsTyping_Click(object sender, System.EventArgs e)
		{
			
			// Checked is read before it is toggled, so false here means the option is being turned
			// on; the word list is loaded if it does not exist yet.
			if(this.mitemCheckSpellAsTyping.Checked==false)
			{
				if(this.SpellChecker ==null)
				{
					SpellChecker=new Soldadex.Collections.BinarySearchTree<string>(); 
					LoadingSpellCheckLib_Timer.Enabled=true;
				}
			}
			checkTerm();

			mitemCheckSpellAsTyping.Checked =!mitemCheckSpellAsTyping.Checked;
			ContentItemUC.checkAsTyping=mitemCheckSpellAsTyping.Checked;
		}

		/// <summary>
		/// Toggles the master switch, enables or disables the dependent spell commands, and
		/// broadcasts the state to the content controls; turning it off resets the term colour.
		/// </summary>
		private void mitemTurnOnSpellChecker_Click(object sender, EventArgs e)
		{
			this.mitemTurnOnSpellChecker.Checked=!mitemTurnOnSpellChecker.Checked;
			mitemCheckSpell.Enabled=mitemTurnOnSpellChecker.Checked;
			mitemSpellChecking.Enabled =mitemTurnOnSpellChecker.Checked;
			mitemCheckSpellAsTyping.Enabled=mitemTurnOnSpellChecker.Checked ;
				if (mitemTurnOnSpellChecker.Checked)
					checkTerm();
			else tboxTerm.ForeColor=Color.White;
			ContentItemUC.IsSpellCheckingOn=mitemTurnOnSpellChecker.Checked ;
			if (SetSpellCheckingOn_Event !=null)
				SetSpellCheckingOn_Event(mitemTurnOnSpellChecker.Checked );
		}

		private void mitemCheckSpell_Click(object sender, EventArgs e)
		{
			// Always requests checking with the on state.
			SpellCheckAllText(true );
		}
	}
}
