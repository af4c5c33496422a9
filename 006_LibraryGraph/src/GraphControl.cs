/*
 * A WinForms control that plots two series of samples against seconds elapsed since the first
 * sample, with zooming, panning and a cursor readout. AddPoint appends one value to each list at
 * the same x, widens the axes when a value passes them, and clears areaCalculated. OnPaint and
 * GetAsImage both go through DrawGraph, which recalculates layout and axis divisions through
 * CalculateGraphArea only when that flag is false, then draws axes, grid, lines and the cursor
 * box. The zoom buttons and left-drag panning replace the x axis through XAxisDefiniton, whose
 * setter clears the flag so the next paint lays out the new range.
 */
namespace Library.Graph
{
	#region Using Directives

	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using Common.Services;

	#endregion

	public class GraphControl : UserControl
	{
		#region Class Data

		/// <summary>
		/// Pixel spacing between the scales and the plotting area; three GAPs (15 px) also offset
		/// the cursor box from the pointer.
		/// </summary>
		private const int GAP = 5;
		private const int DivIndicatorLength = 5;

		/// <summary>
		/// Size of the cursor readout box; ShowCursorInfo moves it to the left of the pointer when
		/// it would pass graphRect's right edge.
		/// </summary>
		private const int CursorInfoRectWidth = 150;
		private const int CursorInfoRectHeight = 50;

		/// <summary>
		/// Parallel lists of DataValue: AddPoint adds one entry to each at the same x, so their
		/// counts match. The first list is drawn against y1Def and read by the cursor; the second
		/// is drawn against y2Def.
		/// </summary>
		private ArrayList dataPoints1 = new ArrayList();
		private ArrayList dataPoints2 = new ArrayList();

		private AxisDefinition xDef;
		private AxisDefinition y1Def;
		private AxisDefinition y2Def;

		private GraphDefinition gDef;

		/// <summary>
		/// Receives the screen x of the last series-1 point handled by DrawLineGraph.
		/// </summary>
		private float lastDrawnX = -1;

		/// <summary>
		/// Time of the first point since the last clear; each point's x is its seconds after this.
		/// </summary>
		private DateTime startDateTime;

		/// <summary>
		/// Starts at float.MinValue so the first value always replaces it; ClearDataPoints restores
		/// that.
		/// </summary>
		private float maximumY = float.MinValue;
		/// <summary>
		/// Largest x in seconds seen so far; OnPaint enables zoom out while the view does not reach
		/// it.
		/// </summary>
		private float maximumX;

		/// <summary>
		/// When false, the next DrawAxes recalculates the layout and axis divisions. Resize, the
		/// x-axis setter, AddPoint, GetAsImage and the temperature toggle clear it.
		/// </summary>
		private bool areaCalculated;
		/// <summary>
		/// Rebuilt from the drawing bounds on each DrawGraph and assigned to Region;
		/// CalculateGraphArea measures the layout from those bounds.
		/// </summary>
		private Region graphRegion;

		private Padding offset;

		/// <summary>
		/// The plotting area in pixels; mouse handling uses it for hit tests, so it is stale until
		/// the first successful layout.
		/// </summary>
		private Rectangle graphRect;
		private Rectangle y1ScaleRect;
		private Rectangle y2ScaleRect;

		private Font defaultFont;
		private Font titleFont;

		private StringFormat format;

		private bool showCursor;

		private Point cursorLocation;
		private ToolStrip toolStrip1;
		private ToolStripButton toolStripButtonZoomIn;
		private ToolStripButton toolStripButtonZoomOut;
		/// <summary>
		/// End of the full x range; panning right and zooming out never pass it.
		/// </summary>
		private float initialEndValue;
		/// <summary>
		/// Set by the first zoom in; MouseDown starts a drag only while it is set, and zoom out
		/// does nothing without it.
		/// </summary>
		private bool isZoomMode;
		/// <summary>
		/// Anchor of a pan drag; Point.Empty means no drag is in progress.
		/// </summary>
		private Point pointerStart;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton toolStripButtonCursorInfo;
		/// <summary>
		/// Horizontal pixels moved since pointerStart; a shift happens once this reaches 20 either
		/// way.
		/// </summary>
		private int xDiff;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripSeparator toolStripSeparator3;
		private PictureBox pictureBoxRightIndicator;
		private PictureBox pictureBoxLeftIndicator;
		private ToolStripButton toolStripButtonShowTemperature;
		private ToolStripLabel toolStripLabel1;
		private ToolStripLabel toolStripLabelMeasurementMode;

		#endregion

		#region Properties

		public AxisDefinition XAxisDefiniton
		{
			get
			{
				return xDef;
			}

			set
			{
				xDef = value;
				// A new x range needs its divisions recomputed before drawing.
				areaCalculated = false;
			}
		}

		public AxisDefinition YAxis1Definiton
		{
			get
			{
				return y1Def;
			}

			// Unlike the x setter, the y setters leave areaCalculated as is, so their divisions
			// are computed on the next layout recalculation.
			set
			{
				y1Def = value;
			}
		}

		public AxisDefinition YAxis2Definiton
		{
			get
			{
				return y2Def;
			}

			set
			{
				y2Def = value;
			}
		}

		public GraphDefinition GraphDefinition
		{
			// Until this, xDef and y1Def are all set, DrawGraph draws nothing.
			set
			{
				gDef = value;
			}
		}

		public bool EnableZoom
		{
			// OnPaint resets both buttons on every paint once an x axis exists.
			set
			{
				toolStripButtonZoomIn.Enabled = value;
				toolStripButtonZoomOut.Enabled = value;
			}
		}

		#endregion

		#region Class Methods

		public GraphControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			offset.Left = 10;
			// The top margin leaves room for the toolbar, placed at y 3 with height 25.
			offset.Top = 40;
			offset.Bottom = 20;
			offset.Right = 10;

			// Bold copy of the control font for labels; titleFont is used for the large cursor
			// reading.
			defaultFont = new Font(Font.FontFamily, Font.Size, FontStyle.Bold);
			titleFont = new Font(Font.FontFamily, 20, FontStyle.Bold);

			format = new StringFormat();

			// Leaves xDef and y1Def null, so nothing is drawn until both are set.
			ClearGrpah();

			DoubleBuffered = true;
		}
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// The layout is measured from the control's bounds, so a new size needs it
			// recalculated.
			areaCalculated = false;

			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs arg)
		{
			arg.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			Rectangle graphBound = new Rectangle(new Point(0, 0), Size);

			DrawGraph(arg.Graphics, graphBound);

			// With no time axis yet nothing was drawn, and there is nothing to zoom.
			if (xDef == null)
				return;

			// Enable zoom buttons if: visible range is more than two minutes and zoom out is possible.
			toolStripButtonZoomIn.Enabled = (XAxisDefiniton.EndValue - XAxisDefiniton.StartValue) > 120;
			// Example: a view of 0 to 600 seconds allows zoom in because 600 exceeds 120; zoom out
			// stays enabled while the view starts above 0 or ends before maximumX.
			toolStripButtonZoomOut.Enabled = (XAxisDefiniton.StartValue > 0 || XAxisDefiniton.EndValue < maximumX);
			toolStripButtonCursorInfo.Enabled = dataPoints1.Count > 0;
		}

		/// <summary>
		/// With no button down this tracks the hover cursor, repainting only when the pointer moves
		/// inside the plot or the cursor must hide. A left drag that MouseDown started pans the
		/// view by one x Step per 20 pixels. Any other state hides the cursor and repaints.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.None)
			{
				if (graphRect.Contains(e.X, e.Y) && dataPoints1.Count > 0)
				{
					if (cursorLocation.X != e.X || cursorLocation.Y != e.Y)
					{
						showCursor = true;
						cursorLocation.X = e.X;
						cursorLocation.Y = e.Y;
						Invalidate();
					}
				}
				else
				{
					if (showCursor && dataPoints1.Count > 0)
					{
						showCursor = false;
						Invalidate();
					}
					else
					{
						showCursor = false;
					}
				}
			}
			else if (e.Button == MouseButtons.Left && !pointerStart.IsEmpty && graphRect.Contains(e.Location))
			{
				showCursor = false;

				xDiff = e.X - pointerStart.X;

				// Dragging left shows later times, up to initialEndValue; dragging right shows
				// earlier times while the start is above 0. Example: with Step 60 and a view of
				// 120 to 360, a 25 px drag right gives 60 to 300.
				if (xDiff < 0)
				{
					if (System.Math.Abs(xDiff) >= 20 && xDef.EndValue < initialEndValue)
					{
						float start = xDef.StartValue + xDef.Step;
						float end = xDef.EndValue + xDef.Step;

						AxisDefinition axisDef = new AxisDefinition(start, end,
							GraphUtil.GetIntervals(start, end),
							Unit.None, string.Empty, default(MeasurementMode));
						XAxisDefiniton = axisDef;

						// Re-anchoring means every further shift needs another 20 pixels of drag.
						pointerStart = e.Location;
					}
				}
				else
				{
					if (xDiff >= 20 && xDef.StartValue > 0)
					{
						float start = xDef.StartValue - xDef.Step;
						float end = xDef.EndValue - xDef.Step;

						AxisDefinition axisDef = new AxisDefinition(start, end,
							GraphUtil.GetIntervals(start, end),
							Unit.None, string.Empty, default(MeasurementMode));
						XAxisDefiniton = axisDef;

						pointerStart = e.Location;
					}
				}

				Invalidate();
			}
			else
			{
				if (showCursor)
					showCursor = false;

				Invalidate();
			}
		}

		/// <summary>
		/// y1Def and xDef must be set before calling, since both are read below; ClearGrpah sets
		/// them to null. Set redrawGraph to false to add many points with one later repaint.
		/// </summary>
		public void AddPoint(DateTime time, float value1, Unit value1Unit, float value2, Unit value2Unit, bool redrawGraph)
		{
			if (dataPoints1.Count == 0)
			{
				startDateTime = time;
			}

			// Points earlier than the first are dropped, because x must not go negative.
			if (time < startDateTime)
			{
				// Do not add points whose time is less than the start time of the
				// graph.
				return;
			}

			TimeSpan span = time.Subtract(startDateTime);
			// Example: a start of 10:00:00 and a time of 10:01:30 give x = 90.
			float xLocation = (float) span.TotalSeconds;

			PointF point = new PointF(xLocation, value1);
			dataPoints1.Add(new DataValue(point, value1Unit));

			point = new PointF(xLocation, value2);
			dataPoints2.Add(new DataValue(point, value2Unit));

			maximumY = System.Math.Max(value1, maximumY);
			// The y1 axis is rebuilt from the mode and the new value once the running maximum
			// passes its end.
			if (maximumY > y1Def.EndValue)
			{
				y1Def = GraphUtil.GetYAxisDefinition(y1Def.Mode, value1);
			}

			maximumX = System.Math.Max(xLocation, maximumX);
			// While zoomed in, a point past the visible end replaces the zoomed x axis as well.
			if (maximumX > xDef.EndValue)
			{
				xDef = GraphUtil.GetXAxisDefinition(maximumX);
			}

			// Updated on every point, even while zoomed, so the pan and zoom-out limits follow new
			// data.
			initialEndValue = xDef.EndValue;

			areaCalculated = false;

			if (redrawGraph)
			{
				Invalidate();
			}
		}

		public void ClearDataPoints()
		{
			// Clears the samples and extremes so the next AddPoint sets a new startDateTime; the
			// axis definitions are kept.
			lock (dataPoints1)
			{
				dataPoints1.Clear();
			}

			lock (dataPoints2)
			{
				dataPoints2.Clear();
			}

			maximumX = 0;
			maximumY = float.MinValue;

			pictureBoxLeftIndicator.Visible = false;
			pictureBoxRightIndicator.Visible = false;

			// DrawGraph enables the toolbar again once all three definitions are present.
			toolStrip1.Enabled = false;

			areaCalculated = false;

			isZoomMode = false;

			Invalidate();
		}

		/// <summary>
		/// Also drops the x and y1 axes, so nothing is drawn until both are set again; y2Def and
		/// the graph definition stay.
		/// </summary>
		public void ClearGrpah()
		{
			ClearDataPoints();

			y1Def = null;
			xDef = null;

			pictureBoxLeftIndicator.Visible = false;
			pictureBoxRightIndicator.Visible = false;

			toolStrip1.Enabled = false;
		}

		/// <summary>
		/// Renders the same graph into an 843 by 609 bitmap with a white fill and a black border;
		/// the caller owns the returned image.
		/// </summary>
		public Image GetAsImage()
		{
			Image image;

			// Image size for A4 paper is 843 x 609.
			Size imageSize = new Size(843, 609);

			Bitmap bmap = new Bitmap(imageSize.Width, imageSize.Height);
			Rectangle bound = new Rectangle(0, 0, imageSize.Width, imageSize.Height);

			Graphics g = Graphics.FromImage(bmap);
			g.SmoothingMode = SmoothingMode.AntiAlias;

			g.FillRectangle(Brushes.White, bound);
			g.DrawRectangle(Pens.Black, 1, 1, imageSize.Width - 2, imageSize.Height - 2);

			areaCalculated = false;
			// DrawGraph assigns the bitmap bounds to the control's Region, which is what
			// CalculateGraphArea measures, so the layout fits the image.
			DrawGraph(g, bound);
			g.Dispose();
			image = bmap;

			areaCalculated = false;
			// Clearing the flag and repainting makes the next paint restore the control-sized
			// region and layout.
			Invalidate();

			return image;
		}

		private void DrawGraph(Graphics g, Rectangle bound)
		{
			graphRegion = new Region(bound);
			Region = graphRegion;

			// Returns without drawing unless the x axis, y1 axis and graph definition are all
			// present.
			if (y1Def != null && xDef != null && gDef != null)
			{
				if (!toolStrip1.Enabled)
				{
					toolStrip1.Enabled = true;
				}

				bool goodToDraw = DrawAxes(g);

				// False when some axis has no interval that fits, in which case no lines or
				// indicators are drawn.
				if (goodToDraw)
				{
					lastDrawnX = DrawLineGraph(g, gDef.Y1ScalePen, dataPoints1, y1Def);

					if (toolStripButtonShowTemperature.Checked && y2Def != null)
						DrawLineGraph(g, gDef.Y2ScalePen, dataPoints2, y2Def);

					if (showCursor && dataPoints1.Count > 0 && toolStripButtonCursorInfo.Checked)
					{
						ShowCursorInfo(g);
					}

					// The arrows show there is data to the left when the view starts above 0, and
					// to the right when it ends before initialEndValue.
					pictureBoxLeftIndicator.Visible = xDef.StartValue > 0;
					pictureBoxLeftIndicator.Refresh();

					pictureBoxRightIndicator.Visible = xDef.EndValue < initialEndValue;
					pictureBoxRightIndicator.Refresh();
				}
				else
				{
					pictureBoxLeftIndicator.Visible = false;
					pictureBoxRightIndicator.Visible = false;
				}
			}
		}

		/// <summary>
		/// Lays out the y1 scale at the left, the y2 scale at the right when the temperature button
		/// is checked, and the plotting area between them, then chooses divisions for each shown
		/// axis. It returns false if any of them fails.
		/// </summary>
		private bool CalculateGraphArea()
		{
			toolStripLabelMeasurementMode.Text = Utility.GetMeasurementModeDisplayName(y1Def.Mode);

			Graphics g = CreateGraphics();
			RectangleF regionBound = Region.GetBounds(g);
			g.Dispose();

			// Example: with a region height of 421 and an XScaleHeight of 30, height = 421 - (40 +
			// 20 + 30) - 10 = 321.
			int height = ((int) regionBound.Height) - (offset.Top + offset.Bottom + gDef.XScaleHeight) - 10;

			int top = ((int) regionBound.Top) + offset.Top;
			int left = ((int) regionBound.Left) + offset.Left;
			// Right margin when no y2 scale is shown; with one it becomes the y2 scale width.
			int emptyRightSpace = 30;

			y1ScaleRect = new Rectangle(left, top, gDef.Y1ScaleWidth, height);

			left = y1ScaleRect.Right + GAP;

			if (toolStripButtonShowTemperature.Checked)
			{
				y2ScaleRect = new Rectangle(
					((int) regionBound.Width) - gDef.Y2ScaleWidth - GAP, // left
					top, // top
					gDef.Y2ScaleWidth, // width
					height); // height

				emptyRightSpace = gDef.Y2ScaleWidth;
			}

			graphRect = new Rectangle(left, top,
				((int) regionBound.Width) - y1ScaleRect.Width
				- emptyRightSpace
				- offset.Right - GAP * 3, // make some gap at right side
				height);

			pictureBoxLeftIndicator.Left = graphRect.Left;
			pictureBoxRightIndicator.Left = (graphRect.Right - pictureBoxRightIndicator.Width);

			// X divisions need at least 70 px each to fit time labels, y divisions at least 20 px.
			bool result = CalculateIntervalsRequired(xDef, graphRect.Width, 70);

			result &= CalculateIntervalsRequired(y1Def, graphRect.Height, 20);

			if (toolStripButtonShowTemperature.Checked && y2Def != null)
			{
				result &= CalculateIntervalsRequired(y2Def, graphRect.Height, 20);
			}

			return result;
		}

		/// <summary>
		/// Tries the candidate interval sizes in axisDef.Intervals in order and keeps the first
		/// whose spacing is at least minDivisionSize pixels and gives at least one whole division.
		/// It writes NoOfDivisions, Step, PixelsPerDivision and PixelsPerUnit into axisDef, which
		/// the drawing code reads.
		/// </summary>
		private bool CalculateIntervalsRequired(AxisDefinition axisDef,
			int graphingArea, int minDivisionSize)
		{
			float divisions;
			float scale;
			float divider;

			float maxValue;

			// When the start is negative, the range is the start's magnitude plus the end.
			if (axisDef.StartValue < 0)
				maxValue = System.Math.Abs(axisDef.StartValue) + axisDef.EndValue;
			else
				maxValue = axisDef.EndValue - axisDef.StartValue;

			foreach (float temp in axisDef.Intervals)
			{
				divider = temp;

				// Dividing as decimal keeps the (int) cast below from being thrown off by float
				// error in ratios of decimal fractions.
				divisions = (float) ((decimal) maxValue / (decimal) divider);
				scale = graphingArea / (float) maxValue;

				// Calculate pixels per division.
				float pixelsPerDivision = divider * scale;

				// Example: a 600 s range on 500 px is 0.833 px per second; with intervals 30, 60
				// and 120, 30 gives 25 px and 60 gives 50 px, both under 70, and 120 gives 100 px,
				// so Step 120 with 5 divisions.
				if (pixelsPerDivision >= minDivisionSize && ((int) divisions != 0))
				{
					axisDef.NoOfDivisions = (int) divisions;
					axisDef.Step = divider;
					axisDef.PixelsPerDivision = pixelsPerDivision;
					axisDef.PixelsPerUnit = scale;

					return true;
				}
			}

			return false;
		}

		private bool DrawAxes(Graphics g)
		{
			// A failed calculation leaves the flag false, so every paint tries the layout again.
			if (!areaCalculated)
			{
				bool result = CalculateGraphArea();
				if (!result)
					return result;

				areaCalculated = true;
			}

			// format is a shared field that each drawing step sets before use.
			format.LineAlignment = StringAlignment.Near;
			format.Alignment = StringAlignment.Center;

			g.DrawLine(gDef.Y1ScalePen, y1ScaleRect.Right, y1ScaleRect.Top,
				y1ScaleRect.Right, y1ScaleRect.Bottom);

			g.DrawString(Utility.GetMeasurementModeDisplayName(y1Def.Mode), defaultFont, gDef.Y1ScaleBrush,
				y1ScaleRect.Left + (y1ScaleRect.Width / 2), y1ScaleRect.Bottom + 25, format);
			g.DrawString("(" + UnitConverter.GetUnitDisplayName(y1Def.MeasurementUnit) + ")", defaultFont,
				gDef.Y1ScaleBrush, y1ScaleRect.Left + (y1ScaleRect.Width / 2), y1ScaleRect.Bottom + 40,
				format);

			if (toolStripButtonShowTemperature.Checked && y2Def != null)
			{
				g.DrawLine(gDef.Y2ScalePen, y2ScaleRect.Left, y2ScaleRect.Top,
					y2ScaleRect.Left, y2ScaleRect.Bottom);

				g.DrawString("Temperature", defaultFont, gDef.Y2ScaleBrush,
					y2ScaleRect.Left + (y2ScaleRect.Width / 2), y2ScaleRect.Bottom + 25, format);
				g.DrawString("(" + UnitConverter.GetUnitDisplayName(y2Def.MeasurementUnit) + ")", defaultFont,
					gDef.Y2ScaleBrush, y2ScaleRect.Left + (y2ScaleRect.Width / 2),
					y2ScaleRect.Bottom + 40, format);
			}

			format.LineAlignment = StringAlignment.Near;
			format.Alignment = StringAlignment.Center;

			g.DrawLine(gDef.XScalePen, graphRect.Left, graphRect.Bottom + GAP,
				graphRect.Right, graphRect.Bottom + GAP);

			// With a region top of 0, (40 + 20) / 2 puts the axis name 30 px below the plotting
			// area.
			g.DrawString(gDef.XScaleName, defaultFont, gDef.XScaleBrush, graphRect.Left + (graphRect.Width / 2),
				graphRect.Bottom + ((graphRect.Top + offset.Bottom) / 2), format);

			DrawGraphGrid(g);

			return true;
		}

		private bool IsDivisible(float value, int by)
		{
			return (value / by == ((int) value) / by);
		}

		/// <summary>
		/// Example: 3725 s gives "1h.2m.5s", and 3600 s gives "1h." with the trailing dot removed
		/// to "1h". A nonzero span with no positive whole day, hour, minute or second part gives an
		/// empty string.
		/// </summary>
		public string ToReadableString(TimeSpan span)
		{
			if (span.TotalMilliseconds == 0)
				return "0";

			string format = "{0}{1}{2}{3}";

			string formatted = string.Format(format,
				span.Days > 0 ? string.Format("{0:0}d.", span.Days) : string.Empty,
				span.Hours > 0 ? string.Format("{0:0}h.", span.Hours) : string.Empty,
				span.Minutes > 0 ? string.Format("{0:0}m.", span.Minutes) : string.Empty,
				span.Seconds > 0 ? string.Format("{0:0}s", span.Seconds) : string.Empty);

			if (formatted.EndsWith("."))
			{
				formatted = formatted.Substring(0, formatted.Length - 1);
			}

			return formatted;
		}

		/// <summary>
		/// Draws NoOfDivisions + 1 grid lines per axis, from the left edge for x and upward from
		/// the bottom for y. The local string named format hides the StringFormat field, which is
		/// why that field is reached through this.
		/// </summary>
		private void DrawGraphGrid(Graphics g)
		{
			this.format.Alignment = StringAlignment.Center;
			this.format.LineAlignment = StringAlignment.Near;

			for (int index = 0; index <= xDef.NoOfDivisions; index++)
			{
				float x = graphRect.Left + (index * xDef.PixelsPerDivision);

				g.DrawLine(gDef.GridPen, x, (float) graphRect.Top, x, (float) graphRect.Bottom);

				// Draw divisions of x-axis.
				g.DrawLine(gDef.XScalePen, x, graphRect.Bottom + GAP - 1,
					x, graphRect.Bottom + GAP + DivIndicatorLength);

				// Draw x-axis unit.
				float xValue = xDef.StartValue + xDef.Step * index;

				// Fractional seconds are dropped. Example: start 120, Step 60, index 2 gives 240
				// s, shown as "4m".
				TimeSpan span = new TimeSpan(0, 0, (int) xValue);
				g.DrawString(ToReadableString(span), defaultFont, gDef.UnitBrush, x,
					graphRect.Bottom + 10, this.format);
			}

			string format = "{0:" + y1Def.ScaleNumberFormat + "}";
			this.format.Alignment = StringAlignment.Far;
			this.format.LineAlignment = StringAlignment.Center;

			string tempValue;
			for (int index = 0; index <= y1Def.NoOfDivisions; index++)
			{
				// Note that the location is inverted for grid drawing.
				float y = graphRect.Bottom - (index * y1Def.PixelsPerDivision);

				g.DrawLine(gDef.GridPen, graphRect.Left, y,
					graphRect.Right, y);

				g.DrawLine(gDef.Y1ScalePen, y1ScaleRect.Right + 1, y, y1ScaleRect.Right - DivIndicatorLength, y);

				tempValue = string.Format(format, y1Def.StartValue + (y1Def.Step * index));
				// y1 labels are right-aligned 10 px left of the scale line; y2 labels below are
				// left-aligned 10 px right of theirs.
				g.DrawString(tempValue.ToString(), defaultFont, gDef.UnitBrush,
					y1ScaleRect.Right - 10, y, this.format);
			}

			if (toolStripButtonShowTemperature.Checked && y2Def != null)
			{
				format = "{0:" + y2Def.ScaleNumberFormat + "}";
				this.format.Alignment = StringAlignment.Near;
				this.format.LineAlignment = StringAlignment.Center;

				for (int index = 0; index <= y2Def.NoOfDivisions; index++)
				{
					float y = graphRect.Bottom - (index * y2Def.PixelsPerDivision);

					g.DrawLine(gDef.Y2ScalePen, y2ScaleRect.Left - 1, y, y2ScaleRect.Left + DivIndicatorLength, y);

					tempValue = string.Format(format, y2Def.StartValue + (y2Def.Step * index));
					g.DrawString(tempValue.ToString(), defaultFont, gDef.UnitBrush, y2ScaleRect.Left + 10, y, this.format);
				}
			}
		}

		/// <summary>
		/// Draws a red vertical line at the pointer and, when GetData finds a value, a box with the
		/// series-1 value and its unit.
		/// </summary>
		private void ShowCursorInfo(Graphics g)
		{
			g.DrawLine(Pens.Red, cursorLocation.X, graphRect.Top, cursorLocation.X, graphRect.Bottom);

			Rectangle rect = new Rectangle(cursorLocation.X + GAP * 3, cursorLocation.Y + GAP * 3,
				CursorInfoRectWidth, CursorInfoRectHeight);

			if (rect.Right > graphRect.Right)
			{
				rect.Location = new Point(cursorLocation.X - CursorInfoRectWidth -
					GAP * 3, cursorLocation.Y);
			}

			// PointF.IsEmpty is true only at (0, 0), so a reading at x 0 and y 0 also shows no
			// box.
			PointF point = GetData(cursorLocation);

			if (!point.IsEmpty)
			{
				g.FillRectangle(gDef.CursorInfoBrush, rect);
				g.DrawRectangle(Pens.Black, rect);

				this.format.Alignment = StringAlignment.Center;
				this.format.LineAlignment = StringAlignment.Near;

				string format = "{0:" + y1Def.ScaleNumberFormat + "}";
				g.DrawString(string.Format(format, point.Y),
					titleFont, gDef.Y1ScaleBrush,
					rect, this.format);

				this.format.LineAlignment = StringAlignment.Far;
				g.DrawString("(" + UnitConverter.GetUnitDisplayName(y1Def.MeasurementUnit) + ")",
					defaultFont, gDef.Y1ScaleBrush,
					rect, this.format);
			}
		}

		/// <summary>
		/// Walks the points in list order. Points before the view start are remembered, points
		/// inside are joined to their predecessor, and the first point past the end closes a
		/// segment at the right edge and ends the walk. Returns the screen x of the last point
		/// handled, or 0 for an empty list.
		/// </summary>
		private float DrawLineGraph(Graphics g, Pen scalePen, ArrayList dataPoints,
			AxisDefinition axisDef)
		{
			if (dataPoints.Count == 0)
				return 0;

			PointF previouesPoint = PointF.Empty;
			PointF dataPoint = PointF.Empty; // In Graph Location.
			bool prevPointNotInRange = false;

			DataValue dataValue;
			for (int index = 0; index < dataPoints.Count; index++)
			{
				dataValue = (DataValue) dataPoints[index];

				PointF pointOnGraph = dataValue.DataPoint;

				// Values are converted to the axis unit at draw time unless they carry no unit.
				if (dataValue.DataUnit != axisDef.MeasurementUnit && dataValue.DataUnit != Unit.None)
				{
					pointOnGraph.Y = UnitConverter.Convert(pointOnGraph.Y,
						dataValue.DataUnit, axisDef.MeasurementUnit);
				}

				if (pointOnGraph.X > xDef.EndValue)
				{
					dataPoint = GetGraphLocation(pointOnGraph, axisDef);

					if (prevPointNotInRange)
					{
						prevPointNotInRange = false;

						PointF newStartPoint = PointF.Empty;
						newStartPoint.X = graphRect.Left;
						// Linear interpolation at the left edge. Example: previous (50, 200),
						// current (150, 100) and edge 100 give y = (100 - 50) * (100 - 200) / (150
						// - 50) + 200 = 150.
						newStartPoint.Y = ((graphRect.Left - previouesPoint.X) * (dataPoint.Y
							- previouesPoint.Y) / (dataPoint.X - previouesPoint.X))
							+ previouesPoint.Y;

						previouesPoint = newStartPoint;
					}

					PointF newPoint = PointF.Empty;
					newPoint.X = graphRect.Right;
					newPoint.Y = ((graphRect.Right - previouesPoint.X) *
						(dataPoint.Y - previouesPoint.Y) / (dataPoint.X - previouesPoint.X))
					 + previouesPoint.Y;

					g.DrawLine(scalePen, previouesPoint.X, previouesPoint.Y, newPoint.X, newPoint.Y);

					break;
				}
				else if (pointOnGraph.X >= xDef.StartValue)
				{
					dataPoint = GetGraphLocation(pointOnGraph, axisDef);

					if (previouesPoint.IsEmpty)
					{
						// A first point with no predecessor is drawn as a one-pixel dot.
						g.DrawEllipse(scalePen, dataPoint.X, dataPoint.Y, 1, 1);
					}
					else
					{
						if (prevPointNotInRange)
						{
							prevPointNotInRange = false;

							PointF startPoint = PointF.Empty;
							startPoint.X = graphRect.Left;
							startPoint.Y = ((graphRect.Left - previouesPoint.X) * (dataPoint.Y - previouesPoint.Y) /
								(dataPoint.X - previouesPoint.X))
								+ previouesPoint.Y;

							g.DrawLine(scalePen, dataPoint.X, dataPoint.Y, startPoint.X, startPoint.Y);
						}
						else
						{
							g.DrawLine(scalePen, previouesPoint.X, previouesPoint.Y, dataPoint.X, dataPoint.Y);
						}
					}
					previouesPoint = dataPoint;
				}
				else
				{
					previouesPoint = GetGraphLocation(pointOnGraph, axisDef);
					prevPointNotInRange = true;
				}
			}

			return previouesPoint.X;
		}

		/// <summary>
		/// Maps data to screen pixels. Y is inverted because screen y grows downward. Example:
		/// PixelsPerUnit 2, start 0, value 10 and bottom 300 give y 280.
		/// </summary>
		private PointF GetGraphLocation(PointF pointToPlot, AxisDefinition yAxisDef)
		{
			PointF point = PointF.Empty;

			point.X = pointToPlot.X * xDef.PixelsPerUnit +
				graphRect.Left - xDef.StartValue * xDef.PixelsPerUnit;
			point.Y = graphRect.Bottom - (pointToPlot.Y * yAxisDef.PixelsPerUnit) +
				(yAxisDef.StartValue * yAxisDef.PixelsPerUnit);
			return point;
		}

		/// <summary>
		/// Inverts the x mapping, then scans series 1 for a point at the rounded x or for the
		/// points on either side of it. Between two points it interpolates; with only a later point
		/// it uses that point; with only an earlier one it uses it if it is within one second.
		/// Otherwise it returns Empty.
		/// </summary>
		private PointF GetData(PointF graphLocation)
		{
			float xValue = xDef.StartValue + (graphLocation.X - graphRect.Left) / xDef.PixelsPerUnit;
			float yValue = 0;

			PointF minPoint = PointF.Empty;
			PointF maxPoint = PointF.Empty;

			Unit unit = Unit.None;

			foreach (DataValue dataValue in dataPoints1)
			{
				PointF pointOnGraph = dataValue.DataPoint;

				if (pointOnGraph.X == System.Math.Round(xValue, 0))
				{
					yValue = UnitConverter.Convert(
						pointOnGraph.Y, dataValue.DataUnit, y1Def.MeasurementUnit);

					return new PointF(xValue, yValue);
				}
				else if (pointOnGraph.X < xValue)
				{
					minPoint = pointOnGraph;
					unit = dataValue.DataUnit;
				}
				else
				{
					maxPoint = pointOnGraph;
					unit = dataValue.DataUnit;
					break;
				}
			}

			if (minPoint.IsEmpty && maxPoint.IsEmpty)
			{
				return new PointF(xValue, yValue);
			}
			else if (!minPoint.IsEmpty && !maxPoint.IsEmpty)
			{
				// Example: between (10, 5) and (20, 15) at x 14.6 this gives 4.6 * 10 / 10 + 5 =
				// 9.6. The unit comes from the later point.
				yValue = ((xValue - minPoint.X) * (maxPoint.Y - minPoint.Y) /
					(maxPoint.X - minPoint.X)) + minPoint.Y;

				yValue = UnitConverter.Convert(yValue, unit, y1Def.MeasurementUnit);

				return new PointF(xValue, yValue);
			}
			else if (!maxPoint.IsEmpty)
			{
				yValue = UnitConverter.Convert(maxPoint.Y, unit, y1Def.MeasurementUnit);
				return new PointF(xValue, yValue);
			}
			else
			{
				if (!minPoint.IsEmpty && (minPoint.X + 1) > xValue)
				{
					yValue = UnitConverter.Convert(minPoint.Y, unit, y1Def.MeasurementUnit);

					return new PointF(xValue, yValue);
				}
			}

			return PointF.Empty;
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		///     Required method for Designer support - do not modify
		///     the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphControl));
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonZoomIn = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonZoomOut = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonCursorInfo = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonShowTemperature = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripLabelMeasurementMode = new System.Windows.Forms.ToolStripLabel();
			this.pictureBoxRightIndicator = new System.Windows.Forms.PictureBox();
			this.pictureBoxLeftIndicator = new System.Windows.Forms.PictureBox();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxRightIndicator)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLeftIndicator)).BeginInit();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			 | System.Windows.Forms.AnchorStyles.Right)));
			this.toolStrip1.AutoSize = false;
			this.toolStrip1.BackColor = System.Drawing.Color.AliceBlue;
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonZoomIn,
            this.toolStripButtonZoomOut,
            this.toolStripSeparator1,
            this.toolStripButtonCursorInfo,
            this.toolStripSeparator2,
            this.toolStripButtonShowTemperature,
            this.toolStripSeparator3,
            this.toolStripLabel1,
            this.toolStripLabelMeasurementMode});
			this.toolStrip1.Location = new System.Drawing.Point(3, 3);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(803, 25);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripButtonZoomIn
			// 
			this.toolStripButtonZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonZoomIn.Image")));
			this.toolStripButtonZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonZoomIn.Name = "toolStripButtonZoomIn";
			this.toolStripButtonZoomIn.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonZoomIn.Text = "Zoom In";
			this.toolStripButtonZoomIn.Click += new System.EventHandler(this.toolStripButtonZoomIn_Click);
			// 
			// toolStripButtonZoomOut
			// 
			this.toolStripButtonZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonZoomOut.Image")));
			this.toolStripButtonZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonZoomOut.Name = "toolStripButtonZoomOut";
			this.toolStripButtonZoomOut.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonZoomOut.Text = "Zoom Out";
			this.toolStripButtonZoomOut.Click += new System.EventHandler(this.toolStripButtonZoomOut_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripButtonCursorInfo
			// 
			this.toolStripButtonCursorInfo.CheckOnClick = true;
			this.toolStripButtonCursorInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonCursorInfo.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCursorInfo.Image")));
			this.toolStripButtonCursorInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonCursorInfo.Name = "toolStripButtonCursorInfo";
			this.toolStripButtonCursorInfo.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonCursorInfo.Text = "Show Cursor Info";
			this.toolStripButtonCursorInfo.Click += new System.EventHandler(this.toolStripButtonCursorInfo_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripButtonShowTemperature
			// 
			this.toolStripButtonShowTemperature.Checked = true;
			this.toolStripButtonShowTemperature.CheckOnClick = true;
			this.toolStripButtonShowTemperature.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripButtonShowTemperature.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonShowTemperature.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonShowTemperature.Image")));
			this.toolStripButtonShowTemperature.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonShowTemperature.Name = "toolStripButtonShowTemperature";
			this.toolStripButtonShowTemperature.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonShowTemperature.Text = "Show Temperature Reading";
			this.toolStripButtonShowTemperature.Click += new System.EventHandler(this.toolStripButtonShowTemperature_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(101, 22);
			this.toolStripLabel1.Text = "Measurement Mode";
			// 
			// toolStripLabelMeasurementMode
			// 
			this.toolStripLabelMeasurementMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.toolStripLabelMeasurementMode.ForeColor = System.Drawing.Color.Blue;
			this.toolStripLabelMeasurementMode.Name = "toolStripLabelMeasurementMode";
			this.toolStripLabelMeasurementMode.Size = new System.Drawing.Size(0, 22);
			// 
			// pictureBoxRightIndicator
			// 
			this.pictureBoxRightIndicator.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.pictureBoxRightIndicator.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxRightIndicator.Image")));
			this.pictureBoxRightIndicator.Location = new System.Drawing.Point(749, 396);
			this.pictureBoxRightIndicator.Name = "pictureBoxRightIndicator";
			this.pictureBoxRightIndicator.Size = new System.Drawing.Size(22, 22);
			this.pictureBoxRightIndicator.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBoxRightIndicator.TabIndex = 1;
			this.pictureBoxRightIndicator.TabStop = false;
			// 
			// pictureBoxLeftIndicator
			// 
			this.pictureBoxLeftIndicator.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.pictureBoxLeftIndicator.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLeftIndicator.Image")));
			this.pictureBoxLeftIndicator.Location = new System.Drawing.Point(721, 396);
			this.pictureBoxLeftIndicator.Name = "pictureBoxLeftIndicator";
			this.pictureBoxLeftIndicator.Size = new System.Drawing.Size(22, 22);
			this.pictureBoxLeftIndicator.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBoxLeftIndicator.TabIndex = 2;
			this.pictureBoxLeftIndicator.TabStop = false;
			// 
			// GraphControl
			// 
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.pictureBoxLeftIndicator);
			this.Controls.Add(this.pictureBoxRightIndicator);
			this.Controls.Add(this.toolStrip1);
			this.Name = "GraphControl";
			this.Size = new System.Drawing.Size(811, 421);
			this.MouseLeave += new System.EventHandler(this.GraphControl_MouseLeave);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GraphControl_MouseDown);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.GraphControl_MouseUp);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxRightIndicator)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLeftIndicator)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void GraphControl_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// A drag starts only in zoom mode and inside the plotting area.
				if (graphRect.Contains(e.Location) && isZoomMode)
				{
					pointerStart = e.Location;
					Cursor = Cursors.SizeAll;
				}
			}
		}

		private void GraphControl_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Releasing the button or leaving the control ends the drag, since OnMouseMove
				// pans only while pointerStart is set.
				pointerStart = Point.Empty;
				Cursor = Cursors.Default;
			}
		}

		private void GraphControl_MouseLeave(object sender, EventArgs e)
		{
			pointerStart = Point.Empty;
			Cursor = Cursors.Default;
		}

		private void toolStripButtonZoomIn_Click(object sender, EventArgs e)
		{
			// Zoom in keeps the start and cuts the end by half the visible range, at least 120 s,
			// rounded down to whole minutes, leaving at least 120 s. Example: 0 to 600 becomes 0
			// to 300; 0 to 200 cuts 120 to 80, which is raised to 0 to 120.
			float visibleRange = xDef.EndValue - xDef.StartValue;
			if (visibleRange > 120)
			{
				float newEnd;
				float step = System.Math.Max(120, visibleRange / 2);
				if (!isZoomMode)
				{
					// The first zoom saves the full end so panning and zooming out can return to
					// it.
					initialEndValue = xDef.EndValue;
					isZoomMode = true;
				}

				step = ((int)step / 60) * 60;

				newEnd = xDef.EndValue - step;
				if ((newEnd - xDef.StartValue) < 120)
				{
					newEnd = xDef.StartValue + 120;
				}

				AxisDefinition axisDef = new AxisDefinition(xDef.StartValue, newEnd,
						GraphUtil.GetIntervals(xDef.StartValue, newEnd),
						Unit.None, string.Empty, default(MeasurementMode));
				XAxisDefiniton = axisDef;

				Invalidate();
			}
		}

		/// <summary>
		/// This doubles the visible width starting from the current start, moved back where it
		/// would end past initialEndValue, or restores the full 0 to initialEndValue once twice
		/// the width would exceed it. Zoom mode ends when the full range is back.
		/// </summary>
		private void toolStripButtonZoomOut_Click(object sender, EventArgs e)
		{
			if (isZoomMode)
			{
				float visibleRange = xDef.EndValue - xDef.StartValue;
				float additionToRange = visibleRange * 2;

				float newEnd;
				float newStart;
				if (additionToRange <= initialEndValue)
				{
					// Example: with initialEndValue 600, a view of 420 to 540 doubles to 240 s and
					// clamps to 360 to 600.
					newEnd = System.Math.Min(initialEndValue, xDef.StartValue + additionToRange);
					newStart = newEnd - additionToRange;
					if (newStart < 0)
					{
						newEnd = System.Math.Min(initialEndValue, newEnd + System.Math.Abs(newStart));
						newStart = 0;
					}
				}
				else
				{
					newEnd = initialEndValue;
					newStart = 0;
				}

				AxisDefinition axisDef = new AxisDefinition(newStart, newEnd,
					GraphUtil.GetIntervals(newStart, newEnd),
					Unit.None, string.Empty, default(MeasurementMode));
				XAxisDefiniton = axisDef;

				Invalidate();

				// Zoom mode ends only when the new axis spans exactly 0 to initialEndValue.
				if (xDef.StartValue == 0 && xDef.EndValue == initialEndValue)
				{
					isZoomMode = false;
				}
			}
		}

		/// <summary>
		/// One sample: x in seconds after startDateTime and y in its own unit, converted when drawn
		/// or read.
		/// </summary>
		private struct DataValue
		{
			internal PointF DataPoint;
			internal Unit DataUnit;

			internal DataValue(PointF dataPoint, Unit dataUnit)
			{
				DataPoint = dataPoint;
				DataUnit = dataUnit;
			}
		}

		private void toolStripButtonCursorInfo_Click(object sender, EventArgs e)
		{
			// The button checks on click, so repainting is enough to show or hide the box.
			Invalidate();
		}

		private void toolStripButtonShowTemperature_Click(object sender, EventArgs e)
		{
			// Showing or hiding the y2 scale changes the plotting area's width, so the layout must
			// be redone.
			areaCalculated = false;
			Invalidate();
		}
	}
}
