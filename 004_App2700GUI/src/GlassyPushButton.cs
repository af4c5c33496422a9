/*
 * Draws a push button as a user control. Four flags, set by the focus, key and mouse handlers,
 * decide which rounded, gradient-filled backdrop OnPaint draws. A hidden, borderless flat Button
 * then paints the caption and image on top: it copies this control's settings and is painted into
 * the same PaintEventArgs. Every property setter and every state change calls Invalidate, so the
 * next paint shows the latest flags. When disabled, the caption colour is blended toward BackColor
 * and the image is redrawn with equal colour channels.
 */
#region

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

#endregion

namespace App2700.GUI
{
	/// <summary>
	/// Summary description for GlassyButton.
	/// </summary>
	public class GlassyPushButton : UserControl
	{
		/// <summary>
		/// InitializeComponent sets Name, so the caption starts as that name until Caption is
		/// assigned. BackColor is made Transparent so the parent shows through wherever no backdrop
		/// is drawn.
		/// </summary>
		public GlassyPushButton()
		{
			this.InitializeComponent();
			this.BackColor = Color.Transparent;
			this.text = this.Name;
		}

		protected Image image;
		protected TextImageRelation textImageRelation;

		/// <summary>
		/// Created on the first paint and reused afterwards; it is only painted through InvokePaint
		/// and is not added to this control's Controls.
		/// </summary>
		protected Button hiddenControl;
		/// <summary>
		/// In OnPaint a pressed flag (key or mouse) takes precedence over hovered or key-focused.
		/// OnLeave and OnClick clear the pressed flags so the button does not stay drawn as
		/// pressed.
		/// </summary>
		protected bool isHovered, isFocusedByKey, isKeyDown, isMouseDown;
		protected Color highlightColor = Color.Blue;
		protected Color highlightCaptionColor = Color.White;
		protected Color disabledColor = SystemColors.InactiveCaptionText;
		/// <summary>
		/// Backing field for Caption; each paint copies it into hiddenControl.Text, so the
		/// control's Text property is not what gets drawn.
		/// </summary>
		protected string text = string.Empty;
		protected ContentAlignment captionAligment = ContentAlignment.MiddleCenter;
		protected ContentAlignment imageAligment = ContentAlignment.MiddleCenter;

		#region Public Properties

		public virtual Image Image
		{
			get { return image; }
			set
			{
				image = value;
				Invalidate();
			}
		}

		public virtual ContentAlignment ImageAligment
		{
			get { return imageAligment; }
			set
			{
				imageAligment = value;
				Invalidate();
			}
		}

		public virtual string Caption
		{
			get { return text; }
			set
			{
				text = value;
				Invalidate();
			}
		}

		public virtual ContentAlignment CaptionAligment
		{
			get { return captionAligment; }
			set
			{
				captionAligment = value;
				Invalidate();
			}
		}

		public virtual TextImageRelation TextImageRelation
		{
			get { return textImageRelation; }
			set
			{
				textImageRelation = value;
				Invalidate();
			}
		}

		public virtual Color HighlightColor
		{
			get { return highlightColor; }
			set
			{
				highlightColor = value;
				Invalidate();
			}
		}


		public virtual Color HighlightCaptionColor
		{
			get { return highlightCaptionColor; }
			set
			{
				highlightCaptionColor = value;
				Invalidate();
			}
		}

		public virtual Color DisabledColor
		{
			get { return disabledColor; }
			set
			{
				disabledColor = value;
				Invalidate();
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Any entry sets the focus flag, so a focused button draws the hover style; OnMouseDown
		/// clears the flag for left-button presses.
		/// </summary>
		protected override void OnEnter(EventArgs e)
		{
			isFocusedByKey = true;
			base.OnEnter(e);
			Invalidate();
		}

		/// <summary>
		/// Resets focus and both pressed flags, so a key or button still held while focus moves
		/// away neither leaves the button drawn pressed nor lets a later key-up raise Click.
		/// </summary>
		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			isFocusedByKey = isKeyDown = isMouseDown = false;
			Invalidate();
		}

		/// <summary>
		/// Only Space and Return mark the key as pressed; other keys pass through unchanged.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Return)
			{
				isKeyDown = true;
				Invalidate();
			}
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Click is raised only after a Space or Return press was recorded here, so a press made
		/// elsewhere and released over this control does nothing. base.OnClick raises Click without
		/// running this class's OnClick override, which is why isKeyDown is cleared just before it.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (isKeyDown)
			{
				if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Return)
				{
					isKeyDown = false;
					Invalidate();
					base.OnClick(e);
				}
			}
			base.OnKeyUp(e);
		}


		/// <summary>
		/// Only the left button sets the pressed flag, and the guard ignores repeated down events
		/// while already pressed.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!isMouseDown && e.Button == MouseButtons.Left)
			{
				isMouseDown = true;
				isFocusedByKey = false;
				Invalidate();
			}
		}

		/// <summary>
		/// Clears the pressed look on any button release; the Click event itself comes from the
		/// base UserControl handling, not from here.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (isMouseDown)
			{
				isMouseDown = false;
				Invalidate();
			}
			base.OnMouseUp(e);
		}

		/// <summary>
		/// While a button is held, moves keep arriving after the pointer leaves, so hover is
		/// recomputed from ClientRectangle. With no button down, OnMouseEnter and OnMouseLeave
		/// track hover instead.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs mevent)
		{
			base.OnMouseMove(mevent);
			if (mevent.Button != MouseButtons.None)
			{
				if (!ClientRectangle.Contains(mevent.X, mevent.Y))
				{
					if (isHovered)
					{
						isHovered = false;
						Invalidate();
					}
				}
				else
				{
					if (!isHovered)
					{
						isHovered = true;
						Invalidate();
					}
				}
			}
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			isHovered = true;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			isHovered = false;
			Invalidate();
		}

		/// <summary>
		/// Clears both pressed flags after the Click handlers have run, so the button repaints
		/// unpressed even if no key-up or mouse-up follows.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			isKeyDown = isMouseDown = false;
			Invalidate();
		}


		/// <summary>
		/// A backdrop is drawn only in the pressed, hovered or focused states. When idle, only the
		/// foreground is painted, over whatever OnPaintBackground left.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pevent)
		{
			// Show the rectangle behind the button.
			if (isMouseDown || isKeyDown)
			{
				DrawSelectedStyle(pevent.Graphics);
			}
			else if (isHovered || isFocusedByKey)
			{
				DrawMouseOverStyle(pevent.Graphics);
			}

			DrawForegroundFromButton(pevent);
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			base.OnPaintBackground(pevent);
		}

		#endregion

		#region Functions

		/// <summary>
		/// The rectangle is one pixel smaller than the control so the right and bottom border
		/// strokes land inside the client area. The fill fades from alpha 250 at the top to 50 at
		/// the bottom, and a white gloss covers the top half. Every brush, pen and path is disposed
		/// before returning.
		/// </summary>
		protected virtual void DrawSelectedStyle(Graphics g)
		{
			Rectangle rectangle = new Rectangle(0, 0, Width - 1, Height - 1);
			GraphicsPath roundRect, reflectionRect;

			Color color1, color2;
			Brush brush1, brush2;
			Pen pen;

			// 1st part (gradient shape).
			roundRect = GetRoundedCornerRectangle(rectangle.X, rectangle.Y, rectangle.Width,
			                                      rectangle.Height, 3);
			color1 = Color.FromArgb(250, this.highlightColor); //tops
			color2 = Color.FromArgb(50, this.highlightColor); //bottoms
			brush1 = new LinearGradientBrush(rectangle, color1, color2, LinearGradientMode.Vertical);

			g.FillPath(brush1, roundRect);

			//reflection
			reflectionRect = GetRoundedCornerRectangle(rectangle.X, rectangle.Y,
			                                      rectangle.Width, rectangle.Height/2, 1);
			color1 = Color.FromArgb(100, Color.White); //tops
			color2 = Color.FromArgb(10, Color.White); //bottoms

			// The gradient spans the full height but fills only the top half, so the gloss ends
			// near the midpoint alpha: 100 fading toward 10 gives about 55 at half height.
			brush2 = new LinearGradientBrush(rectangle, color1, color2, LinearGradientMode.Vertical);

			g.FillPath(brush2, reflectionRect);

			// 3rd part (border).
			pen = new Pen(Color.FromArgb(70, Color.Black));
			g.DrawPath(pen, roundRect);

			brush1.Dispose();
			brush2.Dispose();
			pen.Dispose();
			roundRect.Dispose();
			reflectionRect.Dispose();
		}

		/// <summary>
		/// Same layout as DrawSelectedStyle but lighter: the fill fades from alpha 150 to fully
		/// transparent, and the gloss uses corner radius 2.
		/// </summary>
		protected virtual void DrawMouseOverStyle(Graphics g)
		{
			Rectangle rectangle = new Rectangle(0, 0, Width - 1, Height - 1);
			GraphicsPath roundRect, reflectionRect;

			Color color1, color2;
			Brush brush1, brush2;
			Pen pen;

			// 1st part (gradient shape).
			roundRect = GetRoundedCornerRectangle(rectangle.X, rectangle.Y, rectangle.Width,
			                                      rectangle.Height, 3);
			color1 = Color.FromArgb(150, this.highlightColor);
			color2 = Color.FromArgb(0, this.highlightColor);
			brush1 = new LinearGradientBrush(rectangle, color1, color2, LinearGradientMode.Vertical);

			g.FillPath(brush1, roundRect);

			// 3rd part (top horizontal gradient layer).
			reflectionRect = GetRoundedCornerRectangle(rectangle.X, rectangle.Y,
			                                      rectangle.Width, rectangle.Height / 2, 2);
			color1 = Color.FromArgb(100, Color.White); //tops
			color2 = Color.FromArgb(10, Color.White); //bottoms

			brush2 = new LinearGradientBrush(rectangle, color1, color2, LinearGradientMode.Vertical);

			g.FillPath(brush2, reflectionRect);

			// 4th part (border).
			pen = new Pen(Color.FromArgb(70, Color.Black));
			g.DrawPath(pen, roundRect);

			brush1.Dispose();
			brush2.Dispose();
			pen.Dispose();
			roundRect.Dispose();
			reflectionRect.Dispose();
		}

		/// <summary>
		/// Builds a closed clockwise outline: top edge, top-right arc, right edge, bottom-right
		/// arc, bottom edge, bottom-left arc, left edge, top-left arc. Each arc is a quarter circle
		/// of diameter 2 × CornerRadius, and the caller must dispose the returned path. Example: a
		/// 150×28 control gives width 149, height 27 and radius 3, so the top-right arc's 6×6 box
		/// starts at x = 143.
		/// </summary>
		protected GraphicsPath GetRoundedCornerRectangle(float X, float Y, float RectWidth,
		                                                 float RectHeight, float CornerRadius)
		{
			GraphicsPath path = new GraphicsPath();

			path.AddLine(X + CornerRadius, Y, X + RectWidth - (CornerRadius*2), Y);
			path.AddArc(X + RectWidth - (CornerRadius*2), Y, (CornerRadius*2),
			            (CornerRadius*2), 270, 90);
			path.AddLine(X + RectWidth, Y + CornerRadius, X + RectWidth,
			             Y + RectHeight - (CornerRadius*2));
			path.AddArc(X + RectWidth - (CornerRadius*2), Y + RectHeight - (CornerRadius*2),
			            (CornerRadius*2), (CornerRadius*2), 0, 90);
			path.AddLine(X + RectWidth - (CornerRadius*2), Y + RectHeight, X + CornerRadius, Y + RectHeight);
			path.AddArc(X, Y + RectHeight - (CornerRadius*2), (CornerRadius*2),
			            (CornerRadius*2), 90, 90);
			path.AddLine(X, Y + RectHeight - (CornerRadius*2), X, Y + CornerRadius);
			path.AddArc(X, Y, (CornerRadius*2), (CornerRadius*2), 180, 90);
			path.CloseFigure();

			return path;
		}

		/// <summary>
		/// Sets the default name and the 150×28 default size; the constructor copies that name into
		/// the caption.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.Name = "GlassyOptionButton";
			this.Size = new System.Drawing.Size(150, 28);

			this.ResumeLayout(false);
		}

		/// <summary>
		/// Lets a standard Button lay out and draw the caption, image, alignment and ellipsis.
		/// Every call copies this control's current settings into the hidden button before painting
		/// it, so property changes take effect on the next paint.
		/// </summary>
		protected void DrawForegroundFromButton(PaintEventArgs pevent)
		{
			if (hiddenControl == null)
			{
				hiddenControl = new Button();
				// The button is parented to a separate TransparentControl rather than to this
				// control. Flat style with zero border size leaves only the text and image to
				// draw.
				hiddenControl.Parent = new TransparentControl();
				hiddenControl.SuspendLayout();
				hiddenControl.BackColor = Color.Transparent;
				hiddenControl.FlatAppearance.BorderSize = 0;
				hiddenControl.FlatStyle = FlatStyle.Flat;
			}
			else
			{
				hiddenControl.SuspendLayout();
			}

			hiddenControl.AutoEllipsis = true;
			// The disabled caption colour is three parts ForeColor to one part BackColor, divided
			// by 4 with a right shift of 2. Example: a red channel of 0 in ForeColor and 255 in
			// BackColor gives (0 + 255) >> 2 = 63.
			if (Enabled)
				hiddenControl.ForeColor = this.ForeColor;
			else
				hiddenControl.ForeColor =
					Color.FromArgb(((3*this.ForeColor.R + this.BackColor.R) >> 2),
					               ((3*this.ForeColor.G + this.BackColor.G) >> 2),
					               ((3*this.ForeColor.B + this.BackColor.B) >> 2));


			hiddenControl.Font = this.Font;
			hiddenControl.RightToLeft = this.RightToLeft;
			hiddenControl.Image = this.Image;

			#region img_ma

			// When disabled, the image is redrawn through a ColorMatrix into a new bitmap of the
			// same size. The R, G and B output columns use identical weights, so each pixel gets
			// equal channels, shifted by the constant in the last row; alpha passes through
			// unchanged.
			if (Image != null && Enabled == false)
			{
				Size size1 = Image.Size;
				float[][] array1 = new float[5][];
				array1[0] = new float[] {0.2125f, 0.2125f, 0.2125f, 0f, 0f};
				array1[1] = new float[] {0.2577f, 0.2577f, 0.2577f, 0f, 0f};
				array1[2] = new float[] {0.0361f, 0.0361f, 0.0361f, 0f, 0f};
				float[] numArray1 = new float[5];
				numArray1[3] = 1f;
				array1[3] = numArray1;
				array1[4] = new float[] {0.38f, 0.38f, 0.38f, 0f, 1f};
				ColorMatrix matrix1 = new ColorMatrix(array1);
				ImageAttributes attributes1 = new ImageAttributes();
				attributes1.ClearColorKey();
				attributes1.SetColorMatrix(matrix1);
				hiddenControl.Image = new Bitmap(Image.Width, Image.Height);

				Graphics graphics1 = Graphics.FromImage(hiddenControl.Image);
				try
				{
					graphics1.DrawImage(this.Image, new Rectangle(0, 0, size1.Width, size1.Height),
					                    0, 0, size1.Width, size1.Height, GraphicsUnit.Pixel, attributes1);
				}
				finally
				{
					if (graphics1 != null)
					{
						graphics1.Dispose();
					}
					attributes1.Dispose();
				}
			}

			#endregion

			// The hidden button is disabled when either this control or its parent is, so Parent
			// must be set before painting.
			hiddenControl.Enabled = Enabled && Parent.Enabled;

			hiddenControl.ImageAlign = imageAligment;


			hiddenControl.Padding = this.Padding;

			hiddenControl.Size = this.Size;
			hiddenControl.Text = this.text;
			hiddenControl.TextAlign = captionAligment;
			hiddenControl.TextImageRelation = this.TextImageRelation;
			hiddenControl.ResumeLayout();

			// Paints the hidden button onto this control's graphics, over the backdrop drawn
			// earlier in OnPaint.
			InvokePaint(hiddenControl, pevent);

			// Only the temporary bitmap made above is disposed; the caller's Image stays untouched
			// because this control still references it.
			if (hiddenControl.Image != null && hiddenControl.Image != this.Image)
			{
				hiddenControl.Image.Dispose();
				hiddenControl.Image = null;
			}
		}

		#endregion
	}
}
