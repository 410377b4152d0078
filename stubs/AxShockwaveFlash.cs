/*
 * Stand-in for the Flash Player ActiveX control (AxShockwaveFlashObjects.AxShockwaveFlash), a
 * renderer that can't be had here. A plain control with only what the program uses: it plays
 * nothing, it paints the movie path it was given and that file's size in bytes.
 */
namespace AxShockwaveFlashObjects
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class AxShockwaveFlash : Control, ISupportInitialize
    {
        private string _Movie = string.Empty;
        private long _MovieLength = -1;     // -1: the movie could not be read as a local file

        public AxShockwaveFlash()
        {
            this.BackColor = Color.Black;
            this.ForeColor = Color.White;
        }

        public string Movie
        {
            get { return _Movie; }
            set
            {
                _Movie = value ?? string.Empty;
                try { _MovieLength = File.ReadAllBytes(_Movie).LongLength; }
                catch (Exception) { _MovieLength = -1; }
                Invalidate();
            }
        }

        public int BackgroundColor { get; set; }

        public int PercentLoaded()
        {
            return _MovieLength >= 0 ? 100 : 0;
        }

        public void StopPlay()
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string text = _Movie + Environment.NewLine + (_MovieLength >= 0 ? _MovieLength + " bytes" : "not a local file");
            TextRenderer.DrawText(e.Graphics, text, this.Font, this.ClientRectangle, this.ForeColor, TextFormatFlags.WordBreak);
        }
    }
}
