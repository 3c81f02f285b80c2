/*
 * A borderless 15x15 overlay that is semi-transparent (white is see-through) and drives
 * auto-scrolling of another window. Each time it is shown, it reads TargetWindow's executable
 * name, class and scroll bar info. It also picks the matching ActionInfo from the scroll settings
 * and resolves it to normal or custom mode. It then starts a 1 ms timer and a stopwatch. Each tick
 * measures how far the cursor is from TargetLocate. Past 16 pixels, it sends one notch along the
 * dominant axis whenever the wait has elapsed, and the wait shrinks with distance. Callers set
 * TargetWindow and TargetLocate before showing it. Hiding it stops the timer and clears the
 * per-target state.
 */
namespace TalsaZa.ZWheel {
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    internal class Scroller : Form {
        // コンテナ
        private System.ComponentModel.IContainer components;

        // コントロール
        private System.Windows.Forms.PictureBox picArrows;
        private System.Windows.Forms.ImageList imgArrows;
        private System.Windows.Forms.Timer timScroll;

        // フィールド
        private readonly Stopwatch m_Stopwatch;
        /// <summary>
        /// Set in the visible branch of Scroller_VisibleChanged and cleared to null when the
        /// overlay is hidden. Tick reads it while the timer runs.
        /// </summary>
        private ZWheelAPI.TargetInfo m_TargetInfo;
        private ScrollSetting.ActionInfo m_ActionInfo;

        // コンストラクタ
        public Scroller() {
            // Measures the time since the last scroll. It is reset after each scroll rather than
            // replaced.
            m_Stopwatch = new Stopwatch();
            try {
                // 初期化
                InitializeComponent();
            } catch {
                Dispose(true);
                throw;
            }
        }

        private void DisposeComponents() {
            if ((this.components != null)) {
                this.components.Dispose();
            }
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Scroller));
            this.components = new System.ComponentModel.Container();
            this.picArrows = new System.Windows.Forms.PictureBox();
            this.timScroll = new System.Windows.Forms.Timer(this.components);
            this.imgArrows = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.picArrows)).BeginInit();
            this.SuspendLayout();
            // 
            // picArrows
            // 
            this.picArrows.BackColor = System.Drawing.Color.Transparent;
            this.picArrows.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picArrows.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picArrows.Location = new System.Drawing.Point(0, 0);
            this.picArrows.Name = "picArrows";
            this.picArrows.Size = new System.Drawing.Size(15, 15);
            this.picArrows.TabIndex = 0;
            this.picArrows.TabStop = false;
            // 
            // timScroll
            // 
            this.timScroll.Tick += new System.EventHandler(this.timScroll_Tick);
            // 
            // imgArrows
            // 
            this.imgArrows.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgArrows.ImageStream")));
            this.imgArrows.TransparentColor = System.Drawing.Color.Transparent;
            this.imgArrows.Images.SetKeyName(0, "ArrowA");
            this.imgArrows.Images.SetKeyName(1, "ArrowB");
            // 
            // Scroller
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(15, 15);
            this.ControlBox = false;
            this.Controls.Add(this.picArrows);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(15, 15);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(15, 15);
            this.Name = "Scroller";
            this.Opacity = 0.8D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Scroller";
            this.TransparencyKey = System.Drawing.Color.White;
            this.VisibleChanged += new System.EventHandler(this.Scroller_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.picArrows)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        // プロパティ
        public Point TargetLocate { get; set; }

        public IntPtr TargetWindow { get; set; }

        public IntPtr ParentWindow { get; set; }

        /// <summary>
        /// Returning true shows the overlay without activating it, so the window being scrolled
        /// keeps focus.
        /// </summary>
        protected override Boolean ShowWithoutActivation {
            get { return true; }
        }

        // イベント
        protected void Scroller_VisibleChanged(Object sender, EventArgs e) {
            String fileName = null, className = null;
            ScrollSetting setting = null;
            // VisibleChanged fires both on show and on hide, so one handler starts or stops
            // scrolling. Any failure is reported through ZWheelApp.WinError, and the handler then
            // returns.
            try {
                setting = ZWheelApp.CurrentDocument.ScrollSetting;
                if (Visible) {
                    // オブジェクト情報を取得する
                    fileName = System.IO.Path.GetFileName(ZWheelAPI.GetExecuteFilePath(TargetWindow));
                    className = ZWheelAPI.GetWindowClassName(TargetWindow);
                    m_TargetInfo = ZWheelAPI.GetTargetInfo(this.TargetWindow);

                    // 動作情報を取得する
                    m_ActionInfo = setting.GetActionInfo(fileName, className);

                    // 反転は行わない
                    m_ActionInfo.ScrollFlipX = false;
                    // Flips are forced off, so NormalScroll never inverts direction for this
                    // overlay.
                    m_ActionInfo.ScrollFlipY = false;

                    // 行数を絶対値にする
                    m_ActionInfo.ScrollLineX = Math.Abs(m_ActionInfo.ScrollLineX);
                    // A negative line count from the settings, for example -3, reaches
                    // CustomScroll as 3.
                    m_ActionInfo.ScrollLineY = Math.Abs(m_ActionInfo.ScrollLineY);

                    // 動作がデフォルト？
                    if (m_ActionInfo.ActionState == ScrollSetting.ActionType.Auto) {
                        // スクロールバーが存在する？
                        if (m_TargetInfo.HxScrollInfo != null || m_TargetInfo.VxScrollInfo != null) {
                            // ユーザ定義スクロールを使用する
                            m_ActionInfo.ActionState = ScrollSetting.ActionType.Custom;
                        } else {
                            // 通常スクロールを使用する
                            m_ActionInfo.ActionState = ScrollSetting.ActionType.Normal;
                        }
                    }
                    // 通常スクロール動作をセットする
                    if (m_ActionInfo.ActionState == ScrollSetting.ActionType.Normal) {
                        // By this point Auto has become Custom if either scroll bar info exists,
                        // otherwise Normal. Image 0 marks normal mode and image 1 marks custom
                        // mode. Any other ActionState keeps the previous image.
                        picArrows.BackgroundImage = imgArrows.Images[0];
                    } else
                        // ユーザ定義スクロール動作をセットする
                        if (m_ActionInfo.ActionState == ScrollSetting.ActionType.Custom) {
                            picArrows.BackgroundImage = imgArrows.Images[1];
                        }

                    // タイマを作動させる
                    timScroll.Interval = 1;
                    // The 1 ms interval only asks for frequent ticks; the real rate is coarser.
                    // Pacing comes from the stopwatch, not from counting ticks.
                    timScroll.Start();
                    // Start resumes rather than resets, and hiding only stops the stopwatch. Time
                    // left over from an earlier showing therefore counts toward the first wait.
                    m_Stopwatch.Start();
                } else {
                    // タイマを停止させる
                    timScroll.Stop();
                    m_Stopwatch.Stop();
                    // Clearing both fields drops the target state until the next show fills them
                    // again.
                    m_TargetInfo = null;
                    m_ActionInfo = null;
                }
            } catch (Exception ex) {
                // 例外の処理
                ZWheelApp.WinError(ZWheelApp.CurrentResource.GetString("Msg.ErrFailedToEnumWindow"), ex.Message);
            }
        }
        protected void timScroll_Tick(Object sender, EventArgs e) {
            Int32 xyDelta;
            ZWheelAPI.ScrollType txType;
            Int32 xDelta, yDelta, mSec;
            // The cursor is read before the try, so a failure here is not caught by this handler.
            Point cntLocate = ZWheelAPI.GetCursorPosition();
            try {
                // マウス位置の差を調べる
                xDelta = Math.Abs(TargetLocate.X - cntLocate.X);
                // These are distances from the anchor, with no sign. A cursor within 16 pixels on
                // both axes is a dead zone and never scrolls.
                yDelta = Math.Abs(TargetLocate.Y - cntLocate.Y);

                // X座標・Y座標の移動がある程度？
                if (xDelta > 16 ||
                    yDelta > 16) {
                    // 移動が多いほうの移動量を計算する
                    if (xDelta > yDelta) {
                        // The axis with the larger offset wins, and a tie goes to vertical.
                        // WHEEL_DELTA is one standard wheel notch.
                        txType = ZWheelAPI.ScrollType.Horz;
                        // A positive notch is sent when the anchor lies right of the cursor, a
                        // negative one when it lies left.
                        xyDelta = TargetLocate.X > cntLocate.X ? ZWheelAPI.WHEEL_DELTA : -ZWheelAPI.WHEEL_DELTA;
                        // Each pixel of distance cuts 5 ms off a 500 ms wait. For example, 40
                        // pixels gives 300 ms, and 100 pixels or more gives zero or less, so a
                        // scroll fires on every tick.
                        mSec = 500 - (xDelta * 5);
                    } else {
                        txType = ZWheelAPI.ScrollType.Vert;
                        // Example: the cursor is 40 below and 10 right of the anchor. The cursor's
                        // Y is larger, so the delta is -WHEEL_DELTA, and mSec = 500 - 40*5 = 300.
                        xyDelta = TargetLocate.Y > cntLocate.Y ? ZWheelAPI.WHEEL_DELTA : -ZWheelAPI.WHEEL_DELTA;
                        mSec = 500 - (yDelta * 5);
                    }

                    // 経過時間が条件を超えているなら
                    if (mSec < m_Stopwatch.ElapsedMilliseconds) {
                        // スクロール動作を行う
                        if (m_ActionInfo.ActionState == ScrollSetting.ActionType.Normal) {
                            // The scroll fires only when elapsed time strictly exceeds mSec.
                            // Normal mode passes the flip flags, and custom mode passes the
                            // absolute line counts.
                            ZWheelAPI.NormalScroll(
                                    cntLocate,
                                    txType,
                                    xyDelta,
                                    m_TargetInfo,
                                    m_ActionInfo.ScrollFlipX,
                                    m_ActionInfo.ScrollFlipY);
                        } else
                            if (m_ActionInfo.ActionState == ScrollSetting.ActionType.Custom) {
                                ZWheelAPI.CustomScroll(
                                        cntLocate,
                                        txType,
                                        xyDelta,
                                        m_TargetInfo,
                                        m_ActionInfo.ScrollLineX,
                                        m_ActionInfo.ScrollLineY);
                            }

                        // 時間をリセットする
                        m_Stopwatch.Reset();
                        // Reset then Start makes the next scroll wait a full mSec from now. This
                        // happens even when ActionState matched neither branch.
                        m_Stopwatch.Start();
                    }
                }
            } catch (Exception ex) {
                // 例外の処理
                // The timer stops before the message, so a failing scroll is reported once; it
                // starts again when the overlay is shown again.
                timScroll.Stop();
                ZWheelApp.WinError(ZWheelApp.CurrentResource.GetString("Msg.ErrFailedToScroll"), ex.Message);
            }
        }

        // ディスポーザ
        protected override void Dispose(Boolean disposing) {
            // Disposing the container here also disposes the timer and image list that
            // InitializeComponent registered in it.
            if (disposing) {
                try {
                    DisposeComponents();
                } finally {
                    base.Dispose(true);
                }
            } else {
                base.Dispose(false);
            }
        }
    }
}
