using System;
using System.Drawing;
using System.Windows.Forms;

namespace PharmacyTermDictionary.Boundaries
{
    // Nút hình nhỏ của ContentItemUC (hình được co giãn theo kích thước nút)
    public class MyImgMenuBtnUC : UserControl
    {
        public MyImgMenuBtnUC()
        {
            _tipButton = new ToolTip();
            BackgroundImageLayout = ImageLayout.Stretch;
        }

        #region Attributes
        private ToolTip _tipButton;
        private string _strToolTip;
        #endregion

        #region Properties
        public Bitmap Image
        {
            get { return (Bitmap)BackgroundImage; }
            set { BackgroundImage = value; }
        }
        public string ToolTip
        {
            get { return _strToolTip; }
            set { _strToolTip = value; _tipButton.SetToolTip(this, value); }
        }
        #endregion

        #region User Define Functions
        /// <summary>
        /// The bitmap is detached before it is disposed, so the control never paints a disposed
        /// image. The tooltip is disposed too, so the button should not be used afterwards.
        /// </summary>
        public void Terminate()
        {
            Bitmap img = Image;
            BackgroundImage = null;
            if (img != null) img.Dispose();
            _tipButton.Dispose();
        }
        #endregion
    }
}
