// Stand-in for the third-party OptProgressControl.CircularProgressControl, which no package
// registry serves. It is a small spinner written for this program with only the members Form1
// and CircularProgressInfo use: a ring of ticks whose highlighted tick a timer moves on.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace OptProgressControl
{
    public class CircularProgressControl : UserControl
    {
        public enum Direction
        {
            CLOCKWISE,
            ANTICLOCKWISE
        }

        private const int TickCount = 12;
        private Timer timer = new Timer();
        private int position = 0;
        private Direction rotation = Direction.CLOCKWISE;
        private int startAngle = 270;
        private Color tickColor = Color.Black;

        public CircularProgressControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            timer.Interval = 100;
            timer.Tick += new EventHandler(timer_Tick);
        }

        /// <summary>
        /// Milliseconds between two steps of the highlighted tick.
        /// </summary>
        [DefaultValue(100)]
        public int Interval
        {
            get { return timer.Interval; }
            set { timer.Interval = value; }
        }

        [DefaultValue(Direction.CLOCKWISE)]
        public Direction Rotation
        {
            get { return rotation; }
            set { rotation = value; Invalidate(); }
        }

        /// <summary>
        /// Angle in degrees, clockwise from the positive x axis, at which the first tick is drawn.
        /// </summary>
        [DefaultValue(270)]
        public int StartAngle
        {
            get { return startAngle; }
            set { startAngle = value; Invalidate(); }
        }

        public Color TickColor
        {
            get { return tickColor; }
            set { tickColor = value; Invalidate(); }
        }

        public void Start()
        {
            timer.Start();
        }

        public void Stop()
        {
            timer.Stop();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            position = (position + 1) % TickCount;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            float radius = Math.Min(ClientSize.Width, ClientSize.Height) / 2f - 2;
            if (radius <= 0)
                return;
            PointF centre = new PointF(ClientSize.Width / 2f, ClientSize.Height / 2f);
            float step = 360f / TickCount * (rotation == Direction.CLOCKWISE ? 1 : -1);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            for (int i = 0; i < TickCount; i++)
            {
                // The highlighted tick is full colour, the ones behind it fade out.
                int age = (position - i + TickCount) % TickCount;
                int alpha = 255 - age * 200 / TickCount;
                double angle = (startAngle + i * step) * Math.PI / 180;
                float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
                using (Pen pen = new Pen(Color.FromArgb(alpha, tickColor), Math.Max(2f, radius / 5)))
                {
                    pen.StartCap = pen.EndCap = LineCap.Round;
                    e.Graphics.DrawLine(pen, centre.X + cos * radius / 2, centre.Y + sin * radius / 2,
                        centre.X + cos * radius, centre.Y + sin * radius);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
