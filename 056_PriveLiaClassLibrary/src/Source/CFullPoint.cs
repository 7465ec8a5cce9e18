/*
 * Keeps one point in two forms, integer view coordinates and double world coordinates, and uses
 * the attached drawing attributes and window handle to derive one form from the other whenever
 * either is set. Without drawing attributes, each setter stores only the pair it is given and
 * leaves the other pair as it was.
 */
using structure;
using System;
using System.Drawing;

namespace PriveLiaClassLibrary.Source
{
	internal class CFullPoint
	{
		private Point M_View;
		private double M_WorldX;
		private double M_WorldY;
		private BaseDrawAtt M_DrawingAttributes;
		private IntPtr M_Window;

		public CFullPoint()
		{
			this.M_View = new Point();
			this.M_View.X = this.M_View.Y = 0;
			this.M_WorldX = this.M_WorldY = 0.0;
			this.M_DrawingAttributes = (BaseDrawAtt)null;
			this.M_Window = IntPtr.Zero;
		}

		public BaseDrawAtt DrawingAttributes
		{
			get => this.M_DrawingAttributes;
			set => this.M_DrawingAttributes = value;
		}

		public IntPtr Window
		{
			get => this.M_Window;
			set => this.M_Window = value;
		}

		public Point ViewCoordinates => this.M_View;

		public void SetViewCoordinates(int X, int Y)
		{
			Point ViewCoord = new Point(X, Y);
			this.SetViewCoordinates(ViewCoord);
		}

		/// <summary>
		/// The world pair starts as a copy of the view pair and is then converted in place by
		/// ConvertToWorldCoordinate.
		/// </summary>
		public void SetViewCoordinates(Point ViewCoord)
		{
			this.M_View.X = ViewCoord.X;
			this.M_View.Y = ViewCoord.Y;
			if (this.M_DrawingAttributes == null)
				return;
			this.M_WorldX = (double)this.M_View.X;
			this.M_WorldY = (double)this.M_View.Y;
			this.M_DrawingAttributes.ConvertToWorldCoordinate(this.M_Window, ref this.M_WorldX, ref this.M_WorldY);
			double X = this.M_WorldX;
			double Y = this.M_WorldY;
			this.M_DrawingAttributes.ConvertToScreenCoordinate(this.M_Window, ref X, ref Y);
		}

		public void SetWorldCoordinates(double X, double Y)
		{
			double x = this.M_WorldX = X;
			double y = this.M_WorldY = Y;
			if (this.M_DrawingAttributes == null)
				return;
			this.M_DrawingAttributes.ConvertToScreenCoordinate(this.M_Window, ref x, ref y);
			// Rounding is away from zero, so 2.5 becomes 3 and -2.5 becomes -3.
			this.M_View.X = (int)Math.Round(x, MidpointRounding.AwayFromZero);
			this.M_View.Y = (int)Math.Round(y, MidpointRounding.AwayFromZero);
		}

		public double WorldX => this.M_WorldX;

		public double WorldY => this.M_WorldY;
	}
}
