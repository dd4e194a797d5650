using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PharmacyTermDictionary.Boundaries
{
    // Khối hình minh họa của một nghĩa: nút chọn tập tin hình và ô xem trước
    public class UploadImage : ContentItemUC
    {
        /// <summary>
        /// The text box is hidden, and the height follows the preview box: 18 + 120 + 4 = 142
        /// pixels.
        /// </summary>
        public UploadImage()
        {
            tboxContent.Visible = false;
            ToolTip = "Hình minh họa";

            cmdChooseImage = new Button();
            cmdChooseImage.Name = "cmdChooseImage";
            cmdChooseImage.Text = "Chọn hình...";
            cmdChooseImage.Location = new Point(24, 18);
            cmdChooseImage.Size = new Size(90, 23);
            cmdChooseImage.Click += new EventHandler(cmdChooseImage_Click);

            picImage = new PictureBox();
            picImage.Name = "picImage";
            picImage.Location = new Point(120, 18);
            picImage.Size = new Size(160, 120);
            picImage.SizeMode = PictureBoxSizeMode.Zoom;
            picImage.BorderStyle = BorderStyle.FixedSingle;

            Controls.Add(cmdChooseImage);
            Controls.Add(picImage);
            Height = picImage.Bottom + 4;
        }

        #region Attributes
        private Button cmdChooseImage;
        private PictureBox picImage;
        private Bitmap _bmpDisplay;
        private string _strPath = "";
        private string _strImageType = "";

        public delegate void ChangeImage(bool changed);
        public event ChangeImage OnChangeImage;
        #endregion

        #region Properties
        // Phần mở rộng của tập tin hình, ví dụ ".png"; "" khi không có hình
        public string ImageType
        {
            get { return _strImageType; }
            set { _strImageType = value; }
        }
        public Bitmap DisplayImage
        {
            get { return _bmpDisplay; }
        }
        // Đọc hình vào bộ nhớ để không khóa tập tin; tập tin không phải là hình thì
        // ném ArgumentException trước khi hình cũ bị thay
        public string Path
        {
            get { return _strPath; }
            set
            {
                // The new bitmap is fully built before any field changes, so a read or decode
                // failure leaves the path, the image and ImageType as they were.
                Bitmap bmpNew = null;
                // A missing file is not an error: the path is still stored, the preview is cleared
                // and ImageType becomes "".
                if (File.Exists(value))
                {
                    using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(value)))
                    using (Image img = Image.FromStream(ms))
                    {
                        // Copying into a new Bitmap lets the stream and the decoded image be
                        // disposed here. A GDI+ image loaded from a stream needs that stream to
                        // stay open.
                        bmpNew = new Bitmap(img);
                    }
                }
                _strPath = value;
                // The preview lets go of the old bitmap before it is disposed, so it never paints
                // a disposed image.
                picImage.Image = null;
                if (_bmpDisplay != null) _bmpDisplay.Dispose();
                _bmpDisplay = bmpNew;
                _strImageType = (bmpNew != null) ? System.IO.Path.GetExtension(value) : "";
                picImage.Image = _bmpDisplay;
            }
        }
        #endregion

        #region User Define Functions
        /// <summary>
        /// Enables or disables the file chooser and the selection button together.
        /// </summary>
        public void CanSelected(bool selected)
        {
            cmdChooseImage.Enabled = selected;
            ucSelectedBtn.Enabled = selected;
        }

        private void cmdChooseImage_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = "Chọn hình minh họa";
                dlg.Filter = "Hình ảnh (*.png;*.jpg;*.jpeg;*.bmp;*.gif)|*.png;*.jpg;*.jpeg;*.bmp;*.gif";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        Path = dlg.FileName;
                    }
                    catch (ArgumentException)
                    {
                        // Tập tin không phải là hình: hình cũ vẫn giữ nguyên
                        return;
                    }
                    // Raised only after a successful load; a cancelled dialog or a rejected file
                    // raises nothing.
                    if (OnChangeImage != null) OnChangeImage(true);
                }
            }
        }
        #endregion
    }
}
