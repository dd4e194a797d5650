namespace PharmacyTermDictionary.Boundaries
{
    partial class ContentItemUC
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.tboxContent = new System.Windows.Forms.RichTextBox();
            this.ucSelectedBtn = new MyImgMenuBtnUC();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(0, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(35, 13);
            this.lblInfo.TabIndex = 2;
            this.lblInfo.Text = "label1";
            // 
            // tboxContent
            // 
            this.tboxContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tboxContent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tboxContent.Location = new System.Drawing.Point(24, 19);
            this.tboxContent.Multiline = false;
            this.tboxContent.Name = "tboxContent";
            this.tboxContent.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.tboxContent.Size = new System.Drawing.Size(682, 22);
            this.tboxContent.TabIndex = 0;
            this.tboxContent.Text = "";
            this.tboxContent.Leave += new System.EventHandler(this.tboxContent_Leave);
            this.tboxContent.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tboxContent_MouseClick);
            this.tboxContent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tboxContent_KeyDown);
            this.tboxContent.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.tboxContent_PreviewKeyDown);
            this.tboxContent.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tboxContent_KeyPress);
            this.tboxContent.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tboxContent_KeyUp);
            this.tboxContent.TextChanged += new System.EventHandler(this.tboxContent_TextChanged_1);
            // 
            // ucSelectedBtn
            // 
            this.ucSelectedBtn.BackColor = System.Drawing.Color.Transparent;
            this.ucSelectedBtn.Image = null;
            this.ucSelectedBtn.Location = new System.Drawing.Point(0, 18);
            this.ucSelectedBtn.Name = "ucSelectedBtn";
            this.ucSelectedBtn.Size = new System.Drawing.Size(21, 21);
            this.ucSelectedBtn.TabIndex = 1;
            this.ucSelectedBtn.TabStop = false;
            this.ucSelectedBtn.ToolTip = null;
            this.ucSelectedBtn.Click += new System.EventHandler(this.ucSelectedBtn_Click);
            // 
            // ContentItemUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tboxContent);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.ucSelectedBtn);
            this.DoubleBuffered = true;
            this.Name = "ContentItemUC";
            this.Size = new System.Drawing.Size(712, 44);
            this.Load += new System.EventHandler(this.ContentItemUC_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        protected MyImgMenuBtnUC ucSelectedBtn;
        protected System.Windows.Forms.Label lblInfo;
        protected System.Windows.Forms.RichTextBox tboxContent;
    }
}
