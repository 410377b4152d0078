/*
 * Vertical scroll bar drawn from images: an arrow at each end, a channel in one colour, and a
 * thumb built from two caps, two stretched spans and a centred middle piece. Arrow clicks move
 * Value by SmallChange, channel clicks by LargeChange, dragging the thumb follows the mouse;
 * every such change raises Scroll.
 */
namespace CustomControls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Value stays clamped to Minimum..Maximum. The thumb's size and place are not stored: they are
    /// worked out from the image heights and the control's height at every paint and click.
    /// </summary>
    public class CustomScrollbar : UserControl
    {
        private Color _ChannelColor = Color.Empty;
        private Image _UpArrowImage = null;
        private Image _DownArrowImage = null;
        private Image _ThumbTopImage = null;
        private Image _ThumbTopSpanImage = null;
        private Image _ThumbMiddleImage = null;
        private Image _ThumbBottomSpanImage = null;
        private Image _ThumbBottomImage = null;
        private int _LargeChange = 10;
        private int _SmallChange = 1;
        private int _Minimum = 0;
        private int _Maximum = 100;
        private int _Value = 0;
        /// <summary>
        /// Set when a press lands on the thumb and cleared on any mouse-up; mouse moves change
        /// Value only while it is set.
        /// </summary>
        private bool ThumbDragging = false;
        /// <summary>
        /// The distance from the thumb's top to the grab point, so the thumb keeps its place under
        /// the pointer instead of jumping its top to it.
        /// </summary>
        private int ThumbDragOffset = 0;

        /// <summary>
        /// new hides UserControl.Scroll; it is raised only through ChangeValue, i.e. by mouse
        /// actions, not when Value is set in code.
        /// </summary>
        public new event EventHandler Scroll;

        public CustomScrollbar()
        {
            // ResizeRedraw repaints when the height changes, because the whole layout depends on
            // it; double buffering avoids flicker.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public Color ChannelColor { get { return _ChannelColor; } set { _ChannelColor = value; Invalidate(); } }
        public Image UpArrowImage { get { return _UpArrowImage; } set { _UpArrowImage = value; Invalidate(); } }
        public Image DownArrowImage { get { return _DownArrowImage; } set { _DownArrowImage = value; Invalidate(); } }
        public Image ThumbTopImage { get { return _ThumbTopImage; } set { _ThumbTopImage = value; Invalidate(); } }
        public Image ThumbTopSpanImage { get { return _ThumbTopSpanImage; } set { _ThumbTopSpanImage = value; Invalidate(); } }
        public Image ThumbMiddleImage { get { return _ThumbMiddleImage; } set { _ThumbMiddleImage = value; Invalidate(); } }
        public Image ThumbBottomSpanImage { get { return _ThumbBottomSpanImage; } set { _ThumbBottomSpanImage = value; Invalidate(); } }
        public Image ThumbBottomImage { get { return _ThumbBottomImage; } set { _ThumbBottomImage = value; Invalidate(); } }
        public int LargeChange { get { return _LargeChange; } set { _LargeChange = value; Invalidate(); } }
        /// <summary>
        /// No Invalidate here, because SmallChange changes nothing that is drawn.
        /// </summary>
        public int SmallChange { get { return _SmallChange; } set { _SmallChange = value; } }
        /// <summary>
        /// Re-assigning Value clamps it again into the new range.
        /// </summary>
        public int Minimum { get { return _Minimum; } set { _Minimum = value; Value = _Value; Invalidate(); } }
        public int Maximum { get { return _Maximum; } set { _Maximum = value; Value = _Value; Invalidate(); } }

        public int Value
        {
            get { return _Value; }
            set
            {
                // Math.Max is applied last, so if Minimum exceeds Maximum the result is Minimum.
                _Value = Math.Max(_Minimum, Math.Min(_Maximum, value));
                Invalidate();
            }
        }

        /// <summary>
        /// A missing image counts as zero height, so every layout sum works with any image left
        /// unset.
        /// </summary>
        private static int ImageHeight(Image img)
        {
            return img == null ? 0 : img.Height;
        }

        private int TrackTop { get { return ImageHeight(_UpArrowImage); } }
        /// <summary>
        /// The track is the space between the two arrow images; it is 0 rather than negative when
        /// the control is shorter than both.
        /// </summary>
        private int TrackHeight { get { return Math.Max(0, this.Height - ImageHeight(_UpArrowImage) - ImageHeight(_DownArrowImage)); } }

        private int ThumbHeight
        {
            get
            {
                int range = _Maximum - _Minimum;
                // The thumb's share of the track is LargeChange over range plus LargeChange; e.g.
                // a 200 px track, range 90 and LargeChange 10 give 200 * 10 / 100 = 20.
                int proportional = range > 0 ? TrackHeight * _LargeChange / (range + _LargeChange) : TrackHeight;
                int least = ImageHeight(_ThumbTopImage) + ImageHeight(_ThumbMiddleImage) + ImageHeight(_ThumbBottomImage);
                // Never shorter than its three fixed pieces, and never taller than the track.
                return Math.Min(TrackHeight, Math.Max(proportional, least));
            }
        }

        private int ThumbTop
        {
            get
            {
                int range = _Maximum - _Minimum;
                if (range <= 0) return TrackTop;
                // Maps Value linearly onto the free travel; e.g. track top 16, track 200, thumb
                // 20, range 0..90 and Value 45 give 16 + 180 * 45 / 90 = 106.
                return TrackTop + (TrackHeight - ThumbHeight) * (_Value - _Minimum) / range;
            }
        }

        private void ChangeValue(int newValue)
        {
            int old = _Value;
            Value = newValue;
            // Compares against the clamped value, so a click that can't move past an end raises no
            // Scroll.
            if (_Value != old && Scroll != null) Scroll(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The channel colour fills the whole control first, and the arrows and thumb are
            // painted over it.
            using (Brush channel = new SolidBrush(_ChannelColor))
                g.FillRectangle(channel, this.ClientRectangle);
            if (_UpArrowImage != null)
                g.DrawImage(_UpArrowImage, 0, 0, this.Width, _UpArrowImage.Height);
            if (_DownArrowImage != null)
                g.DrawImage(_DownArrowImage, 0, this.Height - _DownArrowImage.Height, this.Width, _DownArrowImage.Height);

            int top = ThumbTop, height = ThumbHeight;
            int topCap = ImageHeight(_ThumbTopImage), bottomCap = ImageHeight(_ThumbBottomImage), middle = ImageHeight(_ThumbMiddleImage);
            // The middle piece is centred in the thumb, and the two spans stretch to fill the gaps
            // between it and the caps.
            int middleTop = top + (height - middle) / 2;
            if (_ThumbTopImage != null)
                g.DrawImage(_ThumbTopImage, 0, top, this.Width, topCap);
            if (_ThumbTopSpanImage != null)
                g.DrawImage(_ThumbTopSpanImage, 0, top + topCap, this.Width, middleTop - top - topCap);
            if (_ThumbMiddleImage != null)
                g.DrawImage(_ThumbMiddleImage, 0, middleTop, this.Width, middle);
            if (_ThumbBottomSpanImage != null)
                g.DrawImage(_ThumbBottomSpanImage, 0, middleTop + middle, this.Width, top + height - bottomCap - middleTop - middle);
            if (_ThumbBottomImage != null)
                g.DrawImage(_ThumbBottomImage, 0, top + height - bottomCap, this.Width, bottomCap);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            // Read once so that every test below uses the same thumb position.
            int thumbTop = ThumbTop;
            // Tested in order: up arrow, down arrow, channel above the thumb, channel below it;
            // anything else is on the thumb and starts a drag.
            if (e.Y < TrackTop)
                ChangeValue(_Value - _SmallChange);
            else if (e.Y >= TrackTop + TrackHeight)
                ChangeValue(_Value + _SmallChange);
            else if (e.Y < thumbTop)
                ChangeValue(_Value - _LargeChange);
            else if (e.Y >= thumbTop + ThumbHeight)
                ChangeValue(_Value + _LargeChange);
            else
            {
                ThumbDragging = true;
                ThumbDragOffset = e.Y - thumbTop;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int travel = TrackHeight - ThumbHeight;
            // travel is 0 when the thumb fills the track; there is nothing to drag then, and the
            // division below would be by zero.
            if (!ThumbDragging || travel <= 0) return;
            // The pointer becomes the thumb's offset within the track, clamped to 0..travel.
            int thumbTop = Math.Max(0, Math.Min(travel, e.Y - ThumbDragOffset - TrackTop));
            // Maps the offset back to a value, rounded; e.g. travel 180, range 0..90 and offset 91
            // give 45.5, which rounds to 46.
            ChangeValue(_Minimum + (int)Math.Round((double)thumbTop * (_Maximum - _Minimum) / travel));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Cleared on every mouse-up, whichever button.
            ThumbDragging = false;
        }
    }
}
