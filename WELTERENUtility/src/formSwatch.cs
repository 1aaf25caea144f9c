/*
 * Shows an image and lets the user drag a 20×20 box over it with the left mouse button. OK stores
 * the box centre as whole percentages of the client width and height in X and Y. ImageFile must be
 * called before the form is painted, because OnPaint draws the loaded image. SetXY places the box
 * from percentages, and Reset returns it to the current X and Y.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WELTEREN.Utility
{

	public class formSwatch : Form
	{

		string _Filename;
		Image _FileImage;
		int _ImageWidth;
		int _ImageHeight;
		/// <summary>
		/// Percent positions from 0 to 100 of the client area, set by SetXY or by OK.
		/// </summary>
		public int X { get; private set; }
		public int Y { get; private set; }
		int _BoxX;
		int _BoxY;
		int _BoxWidth;
		int _BoxHeight;

		private System.ComponentModel.IContainer components;
		private Button OKButton;
		private Button ResetButton;

		public formSwatch()
		{
			InitializeComponent();
			FormBorderStyle = FormBorderStyle.Fixed3D;
			StartPosition = FormStartPosition.CenterScreen;
			_BoxWidth = _BoxHeight = 20;
			Opacity = 0.85;
			// Centring here uses the designer client size, since no image has been loaded yet.
			Center();
			MaximizeBox = false;
			this.MouseUp += MouseHandler;
			this.MouseDown += MouseHandler;
			this.MouseMove += MouseHandler;
			// Double buffering keeps the repaint from flickering while the box is dragged.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		void MouseHandler(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) {
				// The box is centred on the cursor, then clamped inside the client area.
				_BoxX = e.X - _BoxWidth / 2;
				_BoxY = e.Y - _BoxHeight / 2;
				Clip();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			g.DrawImage(_FileImage, 0, 0, _ImageWidth, _ImageHeight);
			// A light outline and a dark translucent fill, plus a fainter fill offset by 4 pixels
			// as a shadow.
			g.DrawRectangle(new Pen(Color.FromArgb(196, 255, 255, 255), 1), _BoxX, _BoxY, _BoxWidth - 1, _BoxHeight - 1);
			g.FillRectangle(new SolidBrush(Color.FromArgb(64, 0, 0, 0)), _BoxX, _BoxY, _BoxWidth, _BoxHeight);
			g.FillRectangle(new SolidBrush(Color.FromArgb(16, 0, 0, 0)), _BoxX + 4, _BoxY + 4, _BoxWidth, _BoxHeight);
		}

		public void ImageFile(string File)
		{
			_Filename = File;
			_FileImage = Image.FromFile(_Filename);
			RectangleF bounds;
			GraphicsUnit gu = GraphicsUnit.Pixel;
			bounds = _FileImage.GetBounds(ref gu);
			_ImageWidth = (int)bounds.Width;
			_ImageHeight = (int)bounds.Height;
			// Images over 400 pixels are scaled to fit 400 while keeping the aspect ratio. For
			// example, 800×600 becomes 400×300, and 300×900 becomes 133×400.
			if (bounds.Width > 400 || bounds.Height > 400) {
				if (bounds.Width > bounds.Height) {
					_ImageWidth = 400;
					_ImageHeight = (int)(_ImageWidth * (bounds.Height / bounds.Width));
				} else {
					_ImageHeight = 400;
					_ImageWidth = (int)(_ImageHeight * (bounds.Width / bounds.Height));
				}
			}
			Size sz = new Size(_ImageWidth, _ImageHeight);
			ClientSize = sz;
			Center();
			// The buttons are moved to the bottom corners of the resized client area.
			this.OKButton.Location = new Point(ClientSize.Width - OKButton.Size.Width, ClientSize.Height - OKButton.Size.Height);
			this.ResetButton.Location = new Point(0, ClientSize.Height - OKButton.Size.Height);
		}

		public void SetXY(int x, int y)
		{
			X = x;
			Y = y;
			// For a width of 400, x = 50 gives 400 × 0.5 − 10 = 190.
			double xPercent = X / 100.0;
			double yPercent = Y / 100.0;
			_BoxX = (int)(ClientSize.Width * xPercent) - _BoxWidth / 2;
			_BoxY = (int)(ClientSize.Height * yPercent) - _BoxHeight / 2;
			Clip();
		}

		void Center()
		{
			_BoxX = ClientSize.Width / 2 - _BoxWidth / 2;
			_BoxY = ClientSize.Height / 2 - _BoxHeight / 2;
			Clip();
		}

		void Clip()
		{
			if (_BoxX < 0) {
				_BoxX = 0;
			}
			if (_BoxX + _BoxWidth > ClientSize.Width) {
				// For a width of 400, a box at 395 is moved to 400 − 20 + 1 = 381.
				_BoxX = ClientSize.Width - _BoxWidth + 1;
			}
			if (_BoxY < 0) {
				_BoxY = 0;
			}
			if (_BoxY + _BoxHeight > ClientSize.Height) {
				_BoxY = ClientSize.Height - _BoxHeight + 1;
			}
			// Invalidate schedules a repaint at the new box position.
			this.Focus();
			this.Invalidate();
		}

		int Percent(int Coord, int Length)
		{
			// The result is truncated: 199/400 = 0.4975 gives 49.
			double dV = (double)Coord / (double)Length;
			return (int)(dV * 100);
		}

		int XPercent()
		{
			// Measured at the box centre, matching how SetXY places the box.
			return Percent(_BoxX + _BoxWidth / 2, ClientSize.Width);
		}

		int YPercent()
		{
			return Percent(_BoxY + _BoxHeight / 2, ClientSize.Height);
		}

		private void OKButton_Click(object sender, EventArgs e)
		{
			// X and Y are overwritten from the box, so Reset afterwards returns to this confirmed
			// position.
			X = XPercent();
			Y = YPercent();
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void ResetButton_Click(object sender, EventArgs e)
		{
			// Before OK is pressed, this restores the position last passed to SetXY.
			SetXY(X, Y);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.OKButton = new Button();
			this.ResetButton = new Button();
			this.SuspendLayout();
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new Point(197, 227);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new Size(75, 23);
			this.OKButton.TabIndex = 0;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new EventHandler(this.OKButton_Click);
			// 
			// ResetButton
			// 
			this.ResetButton.Location = new Point(12, 227);
			this.ResetButton.Name = "ResetButton";
			this.ResetButton.Size = new Size(75, 23);
			this.ResetButton.TabIndex = 1;
			this.ResetButton.Text = "Reset";
			this.ResetButton.Click += new EventHandler(this.ResetButton_Click);
			// 
			// formSwatch
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(284, 262);
			this.Controls.Add(this.ResetButton);
			this.Controls.Add(this.OKButton);
			this.Name = "formSwatch";
			this.Text = "Select Swatch";
			this.ResumeLayout(false);
		}

	}
}
