using System;

namespace PharmacyTermDictionary.Boundaries
{
    // Nút ghim khung chỉ mục: khung 0-2 khi đang ghim, 3-5 khi không ghim
    public class MyVisualBox : MyButtonImage
    {
        #region Attributes
        private bool _bKeepState;

        public delegate void KeepVisualProcess(bool KeepVisual);
        public event KeepVisualProcess OnKeepVisual;
        #endregion

        #region Properties
        public bool IsKeepState
        {
            get { return _bKeepState; }
            set { _bKeepState = value; Invalidate(); }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Pinned states map to frames 0-2 and unpinned ones to 3-5; for example, unpinned with
        /// MouseState 1 draws frame 4.
        /// </summary>
        protected override int GetFrame()
        {
            return (_bKeepState ? 0 : 3) + MouseState;
        }
        protected override void OnClick(EventArgs e)
        {
            // The state flips before the base click handling and the event run, so both already
            // see the new value.
            IsKeepState = !_bKeepState;
            base.OnClick(e);
            if (OnKeepVisual != null) OnKeepVisual(_bKeepState);
        }
        #endregion
    }
}
