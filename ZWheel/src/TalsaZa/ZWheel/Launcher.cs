/*
 * A borderless launcher form that shows a grid of 30x30 picture buttons and passes each button's
 * mouse activity to the module assigned to its cell. CreateButtons builds the grid from the
 * current document's LaunchSetting and must run before UpdateButtons, which indexes the array it
 * fills; UpdateButtons then assigns and paints a module per cell for the current page, and runs
 * again whenever the document raises DataRestore. Inside a button, a press starts tracking and
 * raises EnterButton, a capture change ends tracking and raises LeaveButton, and a click during
 * tracking raises ExecCommand. The form turns each of these into ModuleArgs carrying TargetLocate,
 * TargetWindow and ParentWindow, and hides itself when a command reports success.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using TalsaZa.ZWinAPI;

namespace TalsaZa.ZWheel
{
	internal class Launcher : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnlButton;
		/// <summary>
		/// Indexed [column, row] from the top-left cell, while each button's IndexX/IndexY hold its
		/// offset from the grid centre.
		/// </summary>
		protected Button[,] m_Buttons;
		protected readonly BalloonTip m_Balloon;
		protected class Button : PictureBox
		{
			/// <summary>
			/// The press that started tracking; set by the first OnMouseDown and cleared only in
			/// OnMouseCaptureChanged, so a second press during tracking is ignored.
			/// </summary>
			private MouseEventArgs m_MouseState;
			private int m_IndexX;
			private int m_IndexY;
			private ModuleBase m_Module;
			public Button()
			{
				try{
				Image = new Bitmap(30,30);
				}
				catch
				{
					// Releases the partly built control before rethrowing when the 30x30 bitmap
					// cannot be created.
					Dispose(true);
					throw;
				}
			}
			public int IndexX
			{
				get
				{
					return m_IndexX;
				}
				set
				{
					m_IndexX = value;
				}
			}
			public int IndexY
			{
				get
				{
					return m_IndexY;
				}
				set
				{
					m_IndexY = value;
				}
			}
			public ModuleBase Module
			{
				get
				{
					return m_Module;
				}
				set
				{
					m_Module = value;
				}
			}
			/// <summary>
			/// Redraws the owned bitmap from scratch: clears it to transparent, draws the module's
			/// back image, then its fore image on top, each centred. With no module both images
			/// stay null and the button ends up blank.
			/// </summary>
			public virtual void PaintPicture(ImageType type)
			{
				Bitmap fimage;
				Bitmap bimage;
				Graphics graphics = null;
				bimage = null;
				fimage = null;
				graphics = Graphics.FromImage(Image);
				if(Module != null)
				{
					fimage = Module.GetForeImage(type);
					bimage = Module.GetBackImage(type);
				}
				int transx;
				int transy,bgtransx,bgtransy;  
				graphics.Clear(Color.Transparent);
				if(bimage != null)
				{
					// Centres the image: for a 16-pixel image, 30 - (30 + 16) / 2 = 7, leaving 7
					// pixels on each side; an image wider than 30 gets a negative offset and is
					// clipped on both sides.
					bgtransx = Image.Width - (Image.Width + bimage.Width)/2;
					bgtransy = Image.Height - (Image.Height + bimage.Height)/2;
					graphics.DrawImage(bimage, bgtransx, bgtransy,bimage.Width, bimage.Height);
				}
				if(fimage != null)
				{
					transx = Image.Width - (Image.Width + fimage.Width)/2;
					transy = Image.Height - (Image.Height + fimage.Height)/2;
					graphics.DrawImage(fimage, transx,transy,fimage.Width,fimage.Height);
				}
				graphics.Dispose();
                this.Refresh();
			}
			public event MouseEventHandler EnterButton;
			protected void RaiseEnterButton(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				MouseEventHandler eh = this.EnterButton;
				if (eh != null)
				{
					eh(sender, e);
				}
			}
			public event MouseEventHandler LeaveButton;
			protected void RaiseLeaveButton(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				MouseEventHandler eh = this.LeaveButton;
				if (eh != null)
				{
					eh(sender, e);
				}
			}
			public event MouseEventHandler ExecCommand;
			protected void RaiseExecCommand(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				MouseEventHandler eh = this.ExecCommand;
				if (eh != null)
				{
					eh(sender, e);
				}
			}
			protected override void OnMouseEnter(EventArgs e)
			{
				base.OnMouseEnter (e);
				if(Module != null)
					PaintPicture(ImageType.MouseEnter);
			}
			protected override void OnMouseLeave(EventArgs e)
			{
				if(Module != null)
					PaintPicture(ImageType.MouseLeave);
				base.OnMouseLeave (e);
			}
			protected override void OnMouseClick(MouseEventArgs e)
			{
				base.OnMouseClick (e);
				// Only a click that follows a tracked press runs the command, and it is given the
				// saved press arguments rather than the click's own.
				if(m_MouseState != null && Module != null)
				{
					PaintPicture(ImageType.MouseEnter);
					RaiseExecCommand(this,m_MouseState);
				}
			}
			protected override void OnMouseDown(MouseEventArgs e)
			{
				base.OnMouseDown (e);
				if(m_MouseState == null)
				{
					m_MouseState = e;
					if(Module != null)
					{
						PaintPicture(ImageType.MouseClick);
						RaiseEnterButton(this,m_MouseState);
					}
				}
			}
			protected override void OnMouseUp(MouseEventArgs e)
			{
				base.OnMouseUp (e);
				if(m_MouseState != null)
				{
				}
			}

			protected override void OnMouseMove(MouseEventArgs e)
			{
				base.OnMouseMove (e);
				if(m_MouseState != null && Module != null)
				{
                    ImageType type;
					// While pressed, the button shows its pressed image when the pointer is inside
					// its bounds (edges included) and its hover image once the pointer is dragged
					// outside.
					if(e.X >= 0 && e.X <= Width && e.Y >= 0 && e.Y <= Height)
						type = ImageType.MouseClick;
					else
					   type = ImageType.MouseEnter;
					PaintPicture(type);
				}
			}

			protected override void OnMouseCaptureChanged(EventArgs e)
			{
				base.OnMouseCaptureChanged (e);
				if(m_MouseState != null)
				{
					if(Module != null)
					{
						PaintPicture(ImageType.MouseEnter);
						RaiseLeaveButton(this,m_MouseState);
					}
					m_MouseState = null;
				}
			}
		}

		/// <summary>
		/// ランチャを初期化します。文書は既に復元済みなので、ボタンはここで一度描画します。
		/// </summary>
		public Launcher()
		{
			try
			{
				InitializeComponent();
				m_Balloon = new BalloonTip();
				CreateButtons();
				UpdateButtons();
			}
			catch
			{
				// Goes straight to the base Form cleanup, so the override's balloon disposal is
				// not run here, where m_Balloon may not be assigned yet.
				base.Dispose(true);
				throw;
			}
		}

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				try
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				finally
				{
					// The nested finally blocks make sure the base form and the balloon are
					// disposed even if disposing an earlier part throws.
					try
					{
						base.Dispose( disposing );
					}
					finally
					{
						m_Balloon.Dispose();
					}
				}
			}
			else
				base.Dispose( disposing );
		}

		#region Windows Form 設計工具產生的程式碼
		/// <summary>
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlButton = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// pnlButton
			// 
			this.pnlButton.BackColor = System.Drawing.Color.Transparent;
			this.pnlButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlButton.Location = new System.Drawing.Point(0, 0);
			this.pnlButton.Name = "pnlButton";
			this.pnlButton.Size = new System.Drawing.Size(105, 107);
			this.pnlButton.TabIndex = 0;
			// 
			// Launcher
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 12);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(8)), ((System.Byte)(8)), ((System.Byte)(8)));
			this.ClientSize = new System.Drawing.Size(105, 107);
			this.ControlBox = false;
			this.Controls.Add(this.pnlButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Launcher";
			this.Opacity = 0.8;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TransparencyKey = System.Drawing.Color.FromArgb(((System.Byte)(8)), ((System.Byte)(8)), ((System.Byte)(8)));
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// These three values are copied into every ModuleArgs, so they need to be set before the
		/// user presses a button.
		/// </summary>
		private Point m_TargetLocate;
		public Point TargetLocate
		{
			get
			{
				return m_TargetLocate;
			}
			set
			{
				m_TargetLocate = value;
			}
		}
		private IntPtr m_TargetWindow;

		public IntPtr TargetWindow
		{
			get
			{
				return m_TargetWindow;
			}
			set
			{
				m_TargetWindow = value;
			}
		}
		private IntPtr m_ParentWindow;
		public IntPtr ParentWindow
		{
			get
			{
				return m_ParentWindow;
			}
			set
			{
				m_ParentWindow = value;
			}
		}

		public void CreateButtons()
		{
			Button button;
			LaunchSetting lsetting = null;
			button  = null;
			lsetting = ZWheelApp.CurrentDocument.LaunchSetting;
			// The form is sized to fit the grid exactly: a 3x3 matrix gives a 90x90 form.
			m_Buttons = new Button[lsetting.MatrixSizeX,lsetting.MatrixSizeY];
			Width = lsetting.MatrixSizeX * 30;
            Height = lsetting.MatrixSizeY * 30;
			for(int j = 0;j < lsetting.MatrixSizeY;j++)
			{
				for(int i = 0;i < lsetting.MatrixSizeX;i++)
				{
					int indexY;
					int indexX;
					// Offsets are measured from the centre cell: width 3 gives -1, 0, +1; an even
					// width of 4 gives -2, -1, 0, +1.
					indexX = i - lsetting.MatrixSizeX/2;
					indexY = j - lsetting.MatrixSizeY/2;
					button = new Button();
					button.IndexX = indexX;
					button.IndexY = indexY;
					// The format writes zero as "+0", so the cell left of centre on the middle row
					// is named "LaunchButton_-1_+0".
					button.Name = "LaunchButton"+"_"+indexX.ToString("+0;-0;+0")+"_"+indexY.ToString("+0;-0;+0");
					button.Location = new Point(i * 30,j * 30);
					button.Size = new System.Drawing.Size(30, 30);
					button.TabIndex = 1;
					button.TabStop = false;
					button.MouseEnter += new EventHandler(this.btnLaunch_MouseEnter);
					button.MouseLeave += new EventHandler(this.btnLaunch_MouseLeave);
					button.EnterButton += new MouseEventHandler(this.btnLaunch_EnterButton);
					button.LeaveButton += new MouseEventHandler(this.btnLaunch_LeaveButton);
					button.ExecCommand += new MouseEventHandler(this.btnLaunch_ExecCommand);
					m_Buttons[i,j] = button;
					pnlButton.Controls.Add(button);
				}
			}
			// From here on every data restore repaints the grid through UpdateButtons.
			ZWheelApp.CurrentDocument.DataRestore += new EventHandler(Launcher_DataRestore);
			ZWheelApp.CurrentDocument.DataRelease += new EventHandler(Launcher_DataRelease);
		}

		public void UpdateButtons()
		{
			LaunchSetting lsetting;
			int indexY,indexX;
			Button button;
			CommonSetting csetting = null;
			lsetting  = null;
			button  = null;
			csetting = ZWheelApp.CurrentDocument.CommonSetting;
			lsetting = ZWheelApp.CurrentDocument.LaunchSetting;
			// The setting is treated as a percentage: Transparent 20 gives an opacity of (100 -
			// 20) / 100 = 0.8.
			Opacity = (100 - csetting.Transparent)/100d;
            m_Balloon.Hide();
            // The panel stays hidden while each button repaints and is shown and refreshed once
            // afterwards.
            pnlButton.Visible = false;
			for(int j = 0;j < lsetting.MatrixSizeY;j++)
			{
				for(int i = 0;i < lsetting.MatrixSizeX;i++)
				{
					indexX = i - lsetting.MatrixSizeX/2;
					indexY = j - lsetting.MatrixSizeY/2;
					// Relies on m_Buttons having been created with the current matrix size; a
					// larger size would index past the array.
					button = m_Buttons[i,j];
					LaunchSetting.LaunchSite site = new LaunchSetting.LaunchSite();
					site.P = lsetting.CurrentPage;
					site.X = indexX;
					site.Y = indexY;
					// The lookup key is the current page plus the cell offset, so switching pages
					// reassigns every button.
					if(lsetting.LaunchInfos.ContainsKey(site))
					{
						button.Module = lsetting.LaunchInfos[site].ModuleBase;
						button.PaintPicture(ImageType.MouseLeave);
					}
					else
					{
						// Clearing the module also stops the button from changing image or raising
						// its events.
						button.Module = null;
						button.PaintPicture(ImageType.MouseLeave);

					}
				}
			}
			pnlButton.Visible = true;
            pnlButton.Refresh();
    	}
		/// <summary>
		/// Show form without grab input-focus and activation
		/// </summary>
		override protected bool ShowWithoutActivation
		{
			get
			{
				return true;
			}
		}
		protected void Launcher_DataRestore(object sender,EventArgs e)
		{
			UpdateButtons();
		}
		protected void Launcher_DataRelease(object sender,EventArgs e)
		{
		}
		protected void btnLaunch_MouseEnter(object sender, System.EventArgs e)
		{
			Button button = null;
			button = (Button)sender;
			// A tip appears only for cells that hold a module; the tip takes the launcher's
			// current opacity.
			if(button.Module != null)
			{
				m_Balloon.BackColor = SystemColors.Control;
				m_Balloon.ForeColor = SystemColors.InfoText;
				m_Balloon.Opacity = Opacity;
				// The tip's bottom edge goes to the button's top-left corner on the screen.
				Point location = button.PointToScreen(Point.Empty);
				m_Balloon.Show(button,button.Module.GetPopupText(),location.X,location.Y);
			}
		}
		protected void btnLaunch_MouseLeave(object sender, System.EventArgs e)
		{
			m_Balloon.Hide();
		}
		protected void btnLaunch_EnterButton(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ModuleArgs args = null;
			Button button = null;
			button = (Button)sender;
			if(button.Module != null)
			{
				args = new ModuleArgs();
				args.MouseButtons = e.Button;
				args.TargetLocate = TargetLocate;
				args.TargetWindow = TargetWindow;
				args.ParentWindow = ParentWindow;
				button.Module.EnterButton(args);
			}
		}

		protected void btnLaunch_LeaveButton(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ModuleArgs args = null;
			Button button = null;
			button = (Button)sender;
			if(button.Module != null)
			{
				args = new ModuleArgs();
				args.MouseButtons = e.Button;
				args.TargetLocate = TargetLocate;
				args.TargetWindow = TargetWindow;
				args.ParentWindow = ParentWindow;
				button.Module.LeaveButton(args);
			}
		}
		protected void btnLaunch_ExecCommand(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ModuleArgs args = null;
			Button button = null;
			button = (Button)sender;
			if(button.Module != null)
			{
				args = new ModuleArgs();
				args.MouseButtons = e.Button;
				args.TargetLocate = TargetLocate;
				args.TargetWindow = TargetWindow;
				args.ParentWindow = ParentWindow;
				// A true result from the module hides the whole launcher; false leaves it open.
				if(button.Module.ExecCommand(args))
				{
					Visible = false;
				}
			}
		}
	}
}
