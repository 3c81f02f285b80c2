/*
 * Shows a borderless, semi-transparent popup in the system info colours, with a text label inside
 * a speech-bubble outline that has a small tail on its lower left. Show sets the label text and
 * places the window so its bottom edge sits at the given y. OnShown then raises it topmost without
 * activating it. OnResize clips the window to the outline from GetGraphPath, and OnPaint strokes
 * that same outline as a frame, so the shape and its border always match.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace TalsaZa.ZWheel
{
    /// <summary>
    /// 吹出しウィンドウを定義します。
	/// </summary>
    internal class BalloonTip : System.Windows.Forms.Form
    {
        /// <summary>
        /// InitializeComponent adds nothing to this container, so it stays null; Dispose copes with
        /// that through the null-conditional call.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblText;

        /// <summary>
        /// Imported directly so that OnShown can change only the z-order; the handle value and
        /// flags it passes come from ZWheelAPI.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern Boolean SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, Int32 x, Int32 y, Int32 cx, Int32 cy, UInt32 uFlags);

        /// <summary>
        /// 本クラスのインスタンスを初期化します。
        /// </summary>
        public BalloonTip()
        {
             // If InitializeComponent throws, the partly built form is disposed before the
             // exception is rethrown, so the caller never gets a half-made window.
             try
             {
                 //設計の際には生成
                 InitializeComponent();
             }
             catch
             {
                 //失敗した際は破棄
                 base.Dispose(true);
                 throw;
             }
        }

        /// <summary>
        /// このオブジェクトを解放します。
        /// </summary>
        /// <param name="disposing">パラメータ説明</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The container is disposed inside try so that base.Dispose(true) in finally still
                // runs even if that throws.
                try
                {
                    //NULL処理
                    components?.Dispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// The bottom padding of 15 is 5 pixels more than the top, which leaves room for the
        /// 5-pixel tail that GetGraphPath draws below the body. AutoSize with GrowAndShrink lets
        /// the form follow the label's size, and each resize reaches OnResize, which rebuilds the
        /// clip region.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblText.Location = new System.Drawing.Point(10, 10);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(23, 12);
            this.lblText.TabIndex = 1;
            this.lblText.Text = "---";
            // 
            // BalloonTip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.ClientSize = new System.Drawing.Size(40, 30);
            this.ControlBox = false;
            this.Controls.Add(this.lblText);
            this.ForeColor = System.Drawing.SystemColors.InfoText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BalloonTip";
            this.Opacity = 0.8;
            this.Padding = new System.Windows.Forms.Padding(10, 10, 10, 15);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// 吹出しウィンドウを表示します。
        /// </summary>
        public virtual void Show (IWin32Window owner, String text, Int32 x, Int32 y)
        {
            // Null or empty text returns at once, so the window is neither updated nor shown.
            if (String.IsNullOrEmpty(text))
            {
                return;
            }
            lblText.Text = text;

            // Subtracting the height makes y the bottom edge: for y = 500 and a height of 37 the
            // top is 463, so the tail's tip points at the requested spot.
            y = y - this.Height;

            Point pLocate = new Point (x, y);
            this.Location = pLocate;

            base.Show(owner);
        }

        /// <summary>
        /// 本ウィンドウを表示時にアクティブにしないことを示します。
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            // Returning true lets base.Show display the balloon without taking focus from the
            // window the user is working in.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 本ウィンドウの表示時に最前面へ配置します。
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            // The NOSIZE, NOMOVE and NOACTIVATE flags keep the size, position and focus unchanged,
            // so this call only makes the window topmost.
            base.OnShown(e);

            //最前面配置
            SetWindowPos(this.Handle, ZWheelAPI.HWND_TOPMOST, 0, 0, 0, 0, ZWheelAPI.SWP_NOSIZE | ZWheelAPI.SWP_NOMOVE | ZWheelAPI.SWP_NOACTIVATE);
        }

        /// <summary>
        /// 本ウィンドウの引き伸ばし時に
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            //リージョンの取得
            GraphicsPath gpSys = null;

            base.OnResize(e);

            //DIR図形を取得
            gpSys = this.GetGraphPath();

            //リージョンを生成
            Region rgOld = this.Region;
            // The old region is kept until the new one is assigned and is disposed afterwards; the
            // path is released once the region has been built from it.
            this.Region = new System.Drawing.Region(gpSys);
            gpSys.Dispose();
            if (rgOld != null) rgOld.Dispose();
        }

        /// <summary>
        /// 本ウィンドウの描画を更新します。
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            //リージョンの取得
            Pen pnBase = null;
            // The frame is drawn as a 2-pixel line in ForeColor along the same outline used for
            // the clip region, so the border follows the bubble's shape.
            GraphicsPath gpSys = null;

            //DIR図形を取得
            base.OnPaint(e);

            //DIR図形を取得
            gpSys = this.GetGraphPath();

            //フレームを描画
            pnBase = new System.Drawing.Pen(this.ForeColor, 2F);

            //描画
            e.Graphics.DrawPath(pnBase, gpSys);
            pnBase.Dispose();
            gpSys.Dispose();
        }

        /// <summary>
        /// 本ウィンドウの吹き出し型外形を返却します。
        /// </summary>
        protected virtual GraphicsPath GetGraphPath ()
        {
            //外形情報
            Point[] bsStage = null;
            GraphicsPath gpPath = null;

            //基点情報
            Int32 FW = this.Size.Width, FH = this.Size.Height - 5;
            Int32 TOP = 0, LEFT = 0;

            //コントロールの左上＜＞右下を基準とした座標群
            bsStage = new Point [(6 + 5)];
            // The points run from the lower left, up the left side, across the top and down the
            // right side; the top corners are cut by 2 pixels, the lower right by 3, and the lower
            // left by 2.
            bsStage[ 0] = new Point(LEFT     + 2, FH    );
            bsStage[ 1] = new Point(LEFT,     FH     - 2);
            bsStage[ 2] = new Point(LEFT,     TOP    + 2);
            bsStage[ 3] = new Point(LEFT     + 2, TOP    );
            bsStage[ 4] = new Point(FW       - 2, TOP    );
            bsStage[ 5] = new Point(FW            , TOP    + 2);
            bsStage[ 6] = new Point(FW            , FH     - 3);
            bsStage[ 7] = new Point(FW       - 3, FH        );
            bsStage[ 8] = new Point(LEFT    + 20, FH        );

            // The tail is 10 pixels wide at its base (x from 10 to 20) and its tip is at x 15, y
            // FH + 5, which equals the form's height; this is the bottom edge that Show lines up
            // with y.
            bsStage[ 9] = new Point(LEFT    + 15, FH     + 5);//┓＞
            bsStage[10] = new Point(LEFT    + 10, FH        );//┓＜

            //座標群を多角形として追加する。
            gpPath = new GraphicsPath();
            gpPath.AddPolygon(bsStage);
            return gpPath;
        }
    }
}
