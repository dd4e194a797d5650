namespace PharmacyTermDictionary
{
    partial class DictMainBoundary
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DictMainBoundary));
            this.lboxIndex = new System.Windows.Forms.ListBox();
            this.lblTerm = new System.Windows.Forms.Label();
            this.tboxTerm = new System.Windows.Forms.TextBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelIndexTitle = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblIndex = new System.Windows.Forms.Label();
            this.cmdRemoveTerm = new System.Windows.Forms.Button();
            this.cmdUpdateDict = new System.Windows.Forms.Button();
            this.cboxLoaiTuDien = new System.Windows.Forms.ComboBox();
            this.lblTuDien = new System.Windows.Forms.Label();
            this.cmdDefragment = new System.Windows.Forms.Button();
            this.tboxResultTerm = new System.Windows.Forms.TextBox();
            this.cmdSpeech = new System.Windows.Forms.Button();
            this.cmdGoToNextEntry = new System.Windows.Forms.Button();
            this.cmdBackToPreEntry = new System.Windows.Forms.Button();
            this.wbrowserResult = new System.Windows.Forms.WebBrowser();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mitemDictSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemEnDict = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemVnDict = new System.Windows.Forms.ToolStripMenuItem();
            this.sửaChữaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemUpdateDict = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemTools = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemShowIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.cmenuMainMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mitemAddNewTerm = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemRemoveTerm = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdKeepVisual = new PharmacyTermDictionary.Boundaries.MyVisualBox();
            this.cmdOpenMainMenu = new PharmacyTermDictionary.Boundaries.MyButtonImage();
            this.cmdSearch = new PharmacyTermDictionary.Boundaries.MyButtonImage();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.cmenuMainMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // lboxIndex
            // 
            this.lboxIndex.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lboxIndex.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lboxIndex.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lboxIndex.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lboxIndex.FormattingEnabled = true;
            this.lboxIndex.HorizontalScrollbar = true;
            this.lboxIndex.Location = new System.Drawing.Point(2, 96);
            this.lboxIndex.Name = "lboxIndex";
            this.lboxIndex.Size = new System.Drawing.Size(142, 325);
            this.lboxIndex.TabIndex = 5;
            this.lboxIndex.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lboxIndex_MouseClick);
            this.lboxIndex.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lboxIndex_DrawItem);
            this.lboxIndex.Enter += new System.EventHandler(this.lboxIndex_Enter);
            this.lboxIndex.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lboxIndex_KeyPress);
            this.lboxIndex.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lboxIndex_KeyUp);
            this.lboxIndex.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lboxIndex_KeyDown);
            this.lboxIndex.Click += new System.EventHandler(this.lboxIndex_Click);
            // 
            // lblTerm
            // 
            this.lblTerm.AutoSize = true;
            this.lblTerm.Location = new System.Drawing.Point(-3, 58);
            this.lblTerm.Name = "lblTerm";
            this.lblTerm.Size = new System.Drawing.Size(59, 13);
            this.lblTerm.TabIndex = 20;
            this.lblTerm.Text = "Thuật ngữ:";
            // 
            // tboxTerm
            // 
            this.tboxTerm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tboxTerm.Location = new System.Drawing.Point(1, 72);
            this.tboxTerm.Name = "tboxTerm";
            this.tboxTerm.Size = new System.Drawing.Size(142, 20);
            this.tboxTerm.TabIndex = 2;
            this.tboxTerm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tboxTerm_KeyPress);
            this.tboxTerm.TextChanged += new System.EventHandler(this.tboxTerm_TextChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Location = new System.Drawing.Point(0, 22);
            this.splitContainer1.MinimumSize = new System.Drawing.Size(598, 436);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.splitContainer1.Panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.splitContainer1.Panel1.Controls.Add(this.panelIndexTitle);
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel1.Controls.Add(this.cmdRemoveTerm);
            this.splitContainer1.Panel1.Controls.Add(this.cmdUpdateDict);
            this.splitContainer1.Panel1.Controls.Add(this.cboxLoaiTuDien);
            this.splitContainer1.Panel1.Controls.Add(this.lblTuDien);
            this.splitContainer1.Panel1.Controls.Add(this.cmdOpenMainMenu);
            this.splitContainer1.Panel1.Controls.Add(this.cmdSearch);
            this.splitContainer1.Panel1.Controls.Add(this.lboxIndex);
            this.splitContainer1.Panel1.Controls.Add(this.lblTerm);
            this.splitContainer1.Panel1.Controls.Add(this.tboxTerm);
            this.splitContainer1.Panel1MinSize = 100;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.Lavender;
            this.splitContainer1.Panel2.Controls.Add(this.cmdDefragment);
            this.splitContainer1.Panel2.Controls.Add(this.tboxResultTerm);
            this.splitContainer1.Panel2.Controls.Add(this.cmdSpeech);
            this.splitContainer1.Panel2.Controls.Add(this.cmdGoToNextEntry);
            this.splitContainer1.Panel2.Controls.Add(this.cmdBackToPreEntry);
            this.splitContainer1.Panel2.Controls.Add(this.wbrowserResult);
            this.splitContainer1.Size = new System.Drawing.Size(598, 436);
            this.splitContainer1.SplitterDistance = 182;
            this.splitContainer1.SplitterWidth = 3;
            this.splitContainer1.TabIndex = 2;
            // 
            // panelIndexTitle
            // 
            this.panelIndexTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelIndexTitle.BackColor = System.Drawing.Color.LavenderBlush;
            this.panelIndexTitle.BackgroundImage = global::PharmacyTermDictionary.Properties.Resources.Index01;
            this.panelIndexTitle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panelIndexTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelIndexTitle.Location = new System.Drawing.Point(158, 18);
            this.panelIndexTitle.Name = "panelIndexTitle";
            this.panelIndexTitle.Size = new System.Drawing.Size(20, 100);
            this.panelIndexTitle.TabIndex = 25;
            this.panelIndexTitle.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.MidnightBlue;
            this.panel1.Controls.Add(this.lblIndex);
            this.panel1.Controls.Add(this.cmdKeepVisual);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(178, 20);
            this.panel1.TabIndex = 24;
            // 
            // lblIndex
            // 
            this.lblIndex.AutoSize = true;
            this.lblIndex.BackColor = System.Drawing.Color.Transparent;
            this.lblIndex.ForeColor = System.Drawing.Color.Lavender;
            this.lblIndex.Location = new System.Drawing.Point(3, 2);
            this.lblIndex.Name = "lblIndex";
            this.lblIndex.Size = new System.Drawing.Size(48, 13);
            this.lblIndex.TabIndex = 24;
            this.lblIndex.Text = "Chỉ mục:";
            // 
            // cmdRemoveTerm
            // 
            this.cmdRemoveTerm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdRemoveTerm.BackgroundImage = global::PharmacyTermDictionary.Properties.Resources.remove_32x32;
            this.cmdRemoveTerm.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdRemoveTerm.Location = new System.Drawing.Point(148, 130);
            this.cmdRemoveTerm.Name = "cmdRemoveTerm";
            this.cmdRemoveTerm.Size = new System.Drawing.Size(30, 30);
            this.cmdRemoveTerm.TabIndex = 22;
            this.cmdRemoveTerm.UseVisualStyleBackColor = true;
            this.cmdRemoveTerm.Click += new System.EventHandler(this.cmdRemoveTerm_Click);
            // 
            // cmdUpdateDict
            // 
            this.cmdUpdateDict.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdUpdateDict.BackgroundImage = global::PharmacyTermDictionary.Properties.Resources.UpdateDict;
            this.cmdUpdateDict.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdUpdateDict.Location = new System.Drawing.Point(148, 98);
            this.cmdUpdateDict.Name = "cmdUpdateDict";
            this.cmdUpdateDict.Size = new System.Drawing.Size(30, 30);
            this.cmdUpdateDict.TabIndex = 21;
            this.cmdUpdateDict.UseVisualStyleBackColor = true;
            this.cmdUpdateDict.Click += new System.EventHandler(this.cmdUpdateDict_Click);
            // 
            // cboxLoaiTuDien
            // 
            this.cboxLoaiTuDien.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cboxLoaiTuDien.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxLoaiTuDien.FormattingEnabled = true;
            this.cboxLoaiTuDien.Location = new System.Drawing.Point(2, 35);
            this.cboxLoaiTuDien.Name = "cboxLoaiTuDien";
            this.cboxLoaiTuDien.Size = new System.Drawing.Size(142, 21);
            this.cboxLoaiTuDien.TabIndex = 0;
            this.cboxLoaiTuDien.Leave += new System.EventHandler(this.cboxLoaiTuDien_Leave);
            this.cboxLoaiTuDien.SelectedIndexChanged += new System.EventHandler(this.cboxLoaiTuDien_SelectedIndexChanged);
            this.cboxLoaiTuDien.SelectedValueChanged += new System.EventHandler(this.cboxLoaiTuDien_SelectedValueChanged);
            // 
            // lblTuDien
            // 
            this.lblTuDien.AutoSize = true;
            this.lblTuDien.Location = new System.Drawing.Point(-2, 21);
            this.lblTuDien.Name = "lblTuDien";
            this.lblTuDien.Size = new System.Drawing.Size(47, 13);
            this.lblTuDien.TabIndex = 20;
            this.lblTuDien.Text = "Từ điển:";
            // 
            // cmdDefragment
            // 
            this.cmdDefragment.Location = new System.Drawing.Point(362, -3);
            this.cmdDefragment.Name = "cmdDefragment";
            this.cmdDefragment.Size = new System.Drawing.Size(49, 23);
            this.cmdDefragment.TabIndex = 5;
            this.cmdDefragment.Text = "Defrag";
            this.cmdDefragment.UseVisualStyleBackColor = true;
            this.cmdDefragment.Visible = false;
            this.cmdDefragment.Click += new System.EventHandler(this.cmdDefragment_Click);
            // 
            // tboxResultTerm
            // 
            this.tboxResultTerm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tboxResultTerm.BackColor = System.Drawing.Color.Lavender;
            this.tboxResultTerm.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tboxResultTerm.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.tboxResultTerm.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tboxResultTerm.ForeColor = System.Drawing.Color.RoyalBlue;
            this.tboxResultTerm.Location = new System.Drawing.Point(26, 3);
            this.tboxResultTerm.Multiline = true;
            this.tboxResultTerm.Name = "tboxResultTerm";
            this.tboxResultTerm.ReadOnly = true;
            this.tboxResultTerm.Size = new System.Drawing.Size(336, 39);
            this.tboxResultTerm.TabIndex = 2;
            this.tboxResultTerm.TabStop = false;
            // 
            // cmdSpeech
            // 
            this.cmdSpeech.BackgroundImage = global::PharmacyTermDictionary.Properties.Resources.speech;
            this.cmdSpeech.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdSpeech.FlatAppearance.BorderColor = System.Drawing.Color.Lavender;
            this.cmdSpeech.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.cmdSpeech.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.cmdSpeech.Location = new System.Drawing.Point(3, 2);
            this.cmdSpeech.Name = "cmdSpeech";
            this.cmdSpeech.Size = new System.Drawing.Size(22, 22);
            this.cmdSpeech.TabIndex = 1;
            this.cmdSpeech.UseVisualStyleBackColor = true;
            this.cmdSpeech.Click += new System.EventHandler(this.cmdSpeech_Click);
            // 
            // cmdGoToNextEntry
            // 
            this.cmdGoToNextEntry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdGoToNextEntry.BackgroundImage = global::PharmacyTermDictionary.Properties.Resources.movedown;
            this.cmdGoToNextEntry.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdGoToNextEntry.Location = new System.Drawing.Point(385, 21);
            this.cmdGoToNextEntry.Name = "cmdGoToNextEntry";
            this.cmdGoToNextEntry.Size = new System.Drawing.Size(22, 22);
            this.cmdGoToNextEntry.TabIndex = 3;
            this.cmdGoToNextEntry.UseVisualStyleBackColor = true;
            this.cmdGoToNextEntry.Click += new System.EventHandler(this.cmdGoToNextEntry_Click);
            // 
            // cmdBackToPreEntry
            // 
            this.cmdBackToPreEntry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdBackToPreEntry.BackColor = System.Drawing.Color.Transparent;
            this.cmdBackToPreEntry.BackgroundImage = global::PharmacyTermDictionary.Properties.Resources.moveup;
            this.cmdBackToPreEntry.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdBackToPreEntry.Location = new System.Drawing.Point(362, 21);
            this.cmdBackToPreEntry.Name = "cmdBackToPreEntry";
            this.cmdBackToPreEntry.Size = new System.Drawing.Size(22, 22);
            this.cmdBackToPreEntry.TabIndex = 2;
            this.cmdBackToPreEntry.UseVisualStyleBackColor = false;
            this.cmdBackToPreEntry.Click += new System.EventHandler(this.cmdBackToPreEntry_Click);
            // 
            // wbrowserResult
            // 
            this.wbrowserResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.wbrowserResult.Location = new System.Drawing.Point(3, 48);
            this.wbrowserResult.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbrowserResult.Name = "wbrowserResult";
            this.wbrowserResult.Size = new System.Drawing.Size(403, 376);
            this.wbrowserResult.TabIndex = 4;
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.LavenderBlush;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemDictSelection,
            this.sửaChữaToolStripMenuItem,
            this.mitemTools,
            this.mitemHelp});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(598, 21);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mitemDictSelection
            // 
            this.mitemDictSelection.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemEnDict,
            this.mitemVnDict});
            this.mitemDictSelection.Name = "mitemDictSelection";
            this.mitemDictSelection.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.T)));
            this.mitemDictSelection.Size = new System.Drawing.Size(55, 17);
            this.mitemDictSelection.Text = "&Từ điển";
            // 
            // mitemEnDict
            // 
            this.mitemEnDict.Name = "mitemEnDict";
            this.mitemEnDict.Size = new System.Drawing.Size(171, 22);
            this.mitemEnDict.Text = "Từ điển Anh - Việt";
            this.mitemEnDict.ToolTipText = "Mở từ điển Anh - Việt";
            this.mitemEnDict.Click += new System.EventHandler(this.mitemEnDict_Click);
            // 
            // mitemVnDict
            // 
            this.mitemVnDict.Name = "mitemVnDict";
            this.mitemVnDict.Size = new System.Drawing.Size(171, 22);
            this.mitemVnDict.Text = "Từ điển Việt - Anh";
            this.mitemVnDict.ToolTipText = "Mở từ điển Việt - Anh";
            this.mitemVnDict.Click += new System.EventHandler(this.mitemVnDict_Click);
            // 
            // sửaChữaToolStripMenuItem
            // 
            this.sửaChữaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemUpdateDict,
            this.mitemRemove});
            this.sửaChữaToolStripMenuItem.Name = "sửaChữaToolStripMenuItem";
            this.sửaChữaToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.S)));
            this.sửaChữaToolStripMenuItem.Size = new System.Drawing.Size(65, 17);
            this.sửaChữaToolStripMenuItem.Text = "&Sửa chữa";
            // 
            // mitemUpdateDict
            // 
            this.mitemUpdateDict.Name = "mitemUpdateDict";
            this.mitemUpdateDict.Size = new System.Drawing.Size(166, 22);
            this.mitemUpdateDict.Text = "Cập nhật từ điển";
            this.mitemUpdateDict.ToolTipText = "Cập nhật từ điển\r\nThêm thuật ngữ mới hay sửa chữa nội dung của thuật ngữ đã có";
            this.mitemUpdateDict.Click += new System.EventHandler(this.mitemUpdateDict_Click);
            // 
            // mitemRemove
            // 
            this.mitemRemove.Name = "mitemRemove";
            this.mitemRemove.Size = new System.Drawing.Size(166, 22);
            this.mitemRemove.Text = "Xóa thuật ngữ";
            this.mitemRemove.ToolTipText = "Xóa thuật ngữ";
            this.mitemRemove.Click += new System.EventHandler(this.mitemRemove_Click);
            // 
            // mitemTools
            // 
            this.mitemTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemShowIndex});
            this.mitemTools.Name = "mitemTools";
            this.mitemTools.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.C)));
            this.mitemTools.Size = new System.Drawing.Size(58, 17);
            this.mitemTools.Text = "&Công cụ";
            // 
            // mitemShowIndex
            // 
            this.mitemShowIndex.Name = "mitemShowIndex";
            this.mitemShowIndex.Size = new System.Drawing.Size(144, 22);
            this.mitemShowIndex.Text = "Hiện chỉ mục";
            this.mitemShowIndex.ToolTipText = "Hiện/Ẩn chỉ mục";
            this.mitemShowIndex.Click += new System.EventHandler(this.mitemShowIndex_Click);
            // 
            // mitemHelp
            // 
            this.mitemHelp.Name = "mitemHelp";
            this.mitemHelp.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.R)));
            this.mitemHelp.Size = new System.Drawing.Size(58, 17);
            this.mitemHelp.Text = "T&rợ giúp";
            this.mitemHelp.ToolTipText = "Trợ giúp\r\nHướng dẫn sử dụng";
            this.mitemHelp.Click += new System.EventHandler(this.mitemHelp_Click);
            // 
            // cmenuMainMenu
            // 
            this.cmenuMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemAddNewTerm,
            this.mitemRemoveTerm});
            this.cmenuMainMenu.Name = "cmenuMainMenu";
            this.cmenuMainMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.cmenuMainMenu.Size = new System.Drawing.Size(167, 48);
            // 
            // mitemAddNewTerm
            // 
            this.mitemAddNewTerm.Name = "mitemAddNewTerm";
            this.mitemAddNewTerm.Size = new System.Drawing.Size(166, 22);
            this.mitemAddNewTerm.Text = "Cập nhật từ điển";
            this.mitemAddNewTerm.ToolTipText = "Cập nhật từ điển\r\nThêm thuật ngữ mới hay sửa chữa nội dung của thuật ngữ đã có";
            this.mitemAddNewTerm.Click += new System.EventHandler(this.mitemAddNewTerm_Click);
            // 
            // mitemRemoveTerm
            // 
            this.mitemRemoveTerm.Name = "mitemRemoveTerm";
            this.mitemRemoveTerm.Size = new System.Drawing.Size(166, 22);
            this.mitemRemoveTerm.Text = "Xóa thuật ngữ";
            this.mitemRemoveTerm.ToolTipText = "Xóa thuật ngữ";
            this.mitemRemoveTerm.Click += new System.EventHandler(this.mitemRemoveTerm_Click);
            // 
            // cmdKeepVisual
            // 
            this.cmdKeepVisual.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdKeepVisual.BackColor = System.Drawing.Color.Transparent;
            this.cmdKeepVisual.EnumShape = PharmacyTermDictionary.Boundaries.Shape.None;
            this.cmdKeepVisual.Image = ((System.Drawing.Bitmap)(resources.GetObject("cmdKeepVisual.Image")));
            this.cmdKeepVisual.IsKeepState = true;
            this.cmdKeepVisual.Location = new System.Drawing.Point(157, 1);
            this.cmdKeepVisual.Name = "cmdKeepVisual";
            this.cmdKeepVisual.Size = new System.Drawing.Size(16, 18);
            this.cmdKeepVisual.Slide = 0;
            this.cmdKeepVisual.TabIndex = 23;
            this.cmdKeepVisual.TabStop = false;
            // 
            // cmdOpenMainMenu
            // 
            this.cmdOpenMainMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOpenMainMenu.BackColor = System.Drawing.Color.Transparent;
            this.cmdOpenMainMenu.EnumShape = PharmacyTermDictionary.Boundaries.Shape.None;
            this.cmdOpenMainMenu.Image = null;
            this.cmdOpenMainMenu.Location = new System.Drawing.Point(149, 32);
            this.cmdOpenMainMenu.Name = "cmdOpenMainMenu";
            this.cmdOpenMainMenu.Size = new System.Drawing.Size(27, 26);
            this.cmdOpenMainMenu.Slide = 0;
            this.cmdOpenMainMenu.TabIndex = 1;
            this.cmdOpenMainMenu.Click += new System.EventHandler(this.cmdOpenMainMenu_Click);
            this.cmdOpenMainMenu.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmdOpenMainMenu_KeyPress);
            // 
            // cmdSearch
            // 
            this.cmdSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSearch.BackColor = System.Drawing.Color.Transparent;
            this.cmdSearch.EnumShape = PharmacyTermDictionary.Boundaries.Shape.None;
            this.cmdSearch.Image = null;
            this.cmdSearch.Location = new System.Drawing.Point(149, 70);
            this.cmdSearch.Name = "cmdSearch";
            this.cmdSearch.Size = new System.Drawing.Size(27, 26);
            this.cmdSearch.Slide = 0;
            this.cmdSearch.TabIndex = 4;
            this.cmdSearch.Click += new System.EventHandler(this.cmdSearch_Click);
            this.cmdSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmdSearch_KeyPress);
            // 
            // DictMainBoundary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(598, 457);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "DictMainBoundary";
            this.Text = "SnakeDict - PHARMACEUTICAL GLOSSARY OF WHO";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.DictMainBoundary_Activated);
            this.MinimumSizeChanged += new System.EventHandler(this.DictMainBoundary_MinimumSizeChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DictMainBoundary_FormClosing);
            this.Load += new System.EventHandler(this.DictMainBoundary_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.cmenuMainMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox lboxIndex;
        private System.Windows.Forms.Label lblTerm;
        private System.Windows.Forms.TextBox tboxTerm;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.WebBrowser wbrowserResult;
        private System.Windows.Forms.ContextMenuStrip cmenuMainMenu;
        private System.Windows.Forms.ToolStripMenuItem mitemAddNewTerm;
        private System.Windows.Forms.ToolStripMenuItem mitemRemoveTerm;
        private PharmacyTermDictionary.Boundaries.MyButtonImage cmdSearch;
        private PharmacyTermDictionary.Boundaries.MyButtonImage cmdOpenMainMenu;
        private System.Windows.Forms.Label lblTuDien;
        private System.Windows.Forms.ComboBox cboxLoaiTuDien;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mitemDictSelection;
        private System.Windows.Forms.ToolStripMenuItem mitemEnDict;
        private System.Windows.Forms.ToolStripMenuItem mitemVnDict;
        private System.Windows.Forms.ToolStripMenuItem sửaChữaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mitemHelp;
        private System.Windows.Forms.Button cmdGoToNextEntry;
        private System.Windows.Forms.Button cmdBackToPreEntry;
        private System.Windows.Forms.Button cmdSpeech;
        private System.Windows.Forms.ToolStripMenuItem mitemTools;
        private System.Windows.Forms.ToolStripMenuItem mitemShowIndex;
        private System.Windows.Forms.Button cmdUpdateDict;
        private System.Windows.Forms.Button cmdRemoveTerm;
        private System.Windows.Forms.ToolStripMenuItem mitemUpdateDict;
        private System.Windows.Forms.ToolStripMenuItem mitemRemove;
        private PharmacyTermDictionary.Boundaries.MyVisualBox cmdKeepVisual;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblIndex;
        private System.Windows.Forms.TextBox tboxResultTerm;
        private System.Windows.Forms.Button cmdDefragment;
        private System.Windows.Forms.Panel panelIndexTitle;
    }
}
