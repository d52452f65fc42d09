// Stand-in for the LoadingCircle busy indicator (MRG.Controls.UI): the real control is not served
// here. Written from the two designers and the callers in ExportOption*.cs only. While Active is
// true a timer turns a ring of spokes, the brightest spoke leading.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MRG.Controls.UI
{
	public class LoadingCircle : Control
	{
		public enum StylePresets
		{
			MacOSX
		}

		private readonly Timer timer = new Timer();
		private Color color = Color.DarkGray;
		private int innerCircleRadius = 5;
		private int outerCircleRadius = 11;
		private int numberSpoke = 12;
		private int spokeThickness = 2;
		private int position;
		private StylePresets stylePreset;

		public LoadingCircle()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint, true);
			timer.Interval = 100;
			timer.Tick += OnTick;
		}

		public bool Active
		{
			get { return timer.Enabled; }
			set
			{
				timer.Enabled = value;
				Invalidate();
			}
		}

		public Color Color
		{
			get { return color; }
			set { color = value; Invalidate(); }
		}

		public int InnerCircleRadius
		{
			get { return innerCircleRadius; }
			set { innerCircleRadius = Math.Max(0, value); Invalidate(); }
		}

		public int OuterCircleRadius
		{
			get { return outerCircleRadius; }
			set { outerCircleRadius = Math.Max(0, value); Invalidate(); }
		}

		public int NumberSpoke
		{
			get { return numberSpoke; }
			set { numberSpoke = Math.Max(1, value); position %= numberSpoke; Invalidate(); }
		}

		public int SpokeThickness
		{
			get { return spokeThickness; }
			set { spokeThickness = Math.Max(1, value); Invalidate(); }
		}

		/// <summary>
		/// Milliseconds between two steps of the turn.
		/// </summary>
		public int RotationSpeed
		{
			get { return timer.Interval; }
			set { timer.Interval = Math.Max(1, value); }
		}

		/// <summary>
		/// MacOSX: 12 thin spokes from radius 5 to 11.
		/// </summary>
		public StylePresets StylePreset
		{
			get { return stylePreset; }
			set
			{
				stylePreset = value;
				innerCircleRadius = 5;
				outerCircleRadius = 11;
				numberSpoke = 12;
				spokeThickness = 2;
				position %= numberSpoke;
				Invalidate();
			}
		}

		private void OnTick(object sender, EventArgs e)
		{
			position = (position + 1) % numberSpoke;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (numberSpoke < 1)
			{
				return;
			}
			PointF centre = new PointF(Width / 2f, Height / 2f);
			e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
			for (int i = 0; i < numberSpoke; i++)
			{
				// The spoke at the current position is drawn full; the ones behind it fade out.
				int behind = (position - i + numberSpoke) % numberSpoke;
				int alpha = Active ? 255 - behind * 200 / numberSpoke : 80;
				double angle = 2 * Math.PI * i / numberSpoke - Math.PI / 2;
				float cos = (float)Math.Cos(angle);
				float sin = (float)Math.Sin(angle);
				using (Pen pen = new Pen(Color.FromArgb(alpha, color), spokeThickness))
				{
					pen.StartCap = LineCap.Round;
					pen.EndCap = LineCap.Round;
					e.Graphics.DrawLine(pen,
						centre.X + innerCircleRadius * cos, centre.Y + innerCircleRadius * sin,
						centre.X + outerCircleRadius * cos, centre.Y + outerCircleRadius * sin);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				timer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
