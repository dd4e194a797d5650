using System;
using System.Drawing;
using System.Windows.Forms;

namespace PharmacyTermDictionary.Boundaries
{
    // Hộp thông báo; Result là kết quả của nút được nhấn (đóng cách khác: Cancel)
    public class MessageBoxDlg : Form
    {
        public MessageBoxDlg(string title, string message, MessageBoxButtons buttons)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;

            lblMessage = new Label();
            lblMessage.Name = "lblMessage";
            lblMessage.Text = message;
            lblMessage.Location = new Point(MARGIN, MARGIN);
            lblMessage.Size = TextRenderer.MeasureText(message, Font, new Size(MAX_TEXT_WIDTH, 0), TextFormatFlags.WordBreak);
            Controls.Add(lblMessage);

            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    AcceptButton = AddButton("cmdOK", "OK", DialogResult.OK);
                    CancelButton = AddButton("cmdCancel", "Hủy", DialogResult.Cancel);
                    break;
                case MessageBoxButtons.YesNo:
                    AcceptButton = AddButton("cmdYes", "Có", DialogResult.Yes);
                    CancelButton = AddButton("cmdNo", "Không", DialogResult.No);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    AcceptButton = AddButton("cmdYes", "Có", DialogResult.Yes);
                    AddButton("cmdNo", "Không", DialogResult.No);
                    CancelButton = AddButton("cmdCancel", "Hủy", DialogResult.Cancel);
                    break;
                default:
                    AcceptButton = CancelButton = AddButton("cmdOK", "OK", DialogResult.OK);
                    break;
            }
            LayoutButtons();
        }

        #region Attributes
        const int MARGIN = 12;
        const int MAX_TEXT_WIDTH = 360;
        private Label lblMessage;
        private System.Collections.Generic.List<Button> _lstButtons = new System.Collections.Generic.List<Button>();
        #endregion

        #region Properties
        public DialogResult Result
        {
            get { return DialogResult == DialogResult.None ? DialogResult.Cancel : DialogResult; }
        }
        #endregion

        #region User Define Functions
        private Button AddButton(string name, string text, DialogResult result)
        {
            Button cmd = new Button();
            cmd.Name = name;
            cmd.Text = text;
            cmd.DialogResult = result;
            cmd.Size = new Size(80, 25);
            cmd.TabIndex = _lstButtons.Count;
            _lstButtons.Add(cmd);
            Controls.Add(cmd);
            return cmd;
        }

        // Đặt các nút ở dưới, canh phải
        private void LayoutButtons()
        {
            int buttonsWidth = _lstButtons.Count * 86 - 6;
            int width = Math.Max(lblMessage.Width, buttonsWidth) + 2 * MARGIN;
            int top = lblMessage.Bottom + 20;
            int left = width - MARGIN - buttonsWidth;
            foreach (Button cmd in _lstButtons)
            {
                cmd.Location = new Point(left, top);
                left += 86;
            }
            ClientSize = new Size(width, top + 25 + MARGIN);
        }
        #endregion
    }
}
