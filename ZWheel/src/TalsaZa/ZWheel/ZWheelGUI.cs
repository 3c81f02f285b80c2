/*
 * Runs global mouse and keyboard hooks on a separate worker thread and turns their events into
 * launcher, scroller and wheel-scrolling actions on this control's own thread. The notify handlers
 * run during hook processing; they decide at once whether an event is swallowed (HookCancel) and
 * then BeginInvoke the real handling into MouseQueues or KeyInQueues. Pressing a configured button
 * stores the button index, the press point and the windows under it in fields that release,
 * movement and the popups all read. A Standard button opens the launcher or scroller, and an
 * External button drives a module. Dispose must end the worker's message loop and join the thread
 * before the popups are disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using TalsaZa.Utility;

namespace TalsaZa.ZWheel
{
    /// <summary>
    /// ZWheelGUIのクラスです。
    /// </summary>
    internal class ZWheelGUI : Control
    {
	    /// <summary>
        /// ワーカスレッドを定義します。
		/// </summary>
        private Thread   m_HookMain;

        /// <summary>
        /// フック用の情報を定義します。
		/// </summary>
        private ApplicationContext m_HookInfo;

        /// <summary>
        /// フックスレッド上の終了用フォームを定義します。
		/// </summary>
        private Form m_HookExit;

        /// <summary>
        /// タスクトレイのGUIを定義します。
		/// </summary>
        private TaskTray m_TaskTray;

        /// <summary>
        /// ランチャーのGUIを定義します。
		/// </summary>
        private Launcher m_Launcher;

        /// <summary>
        /// スクローラのGUIを定義します。
		/// </summary>
        private Scroller m_Scroller;

        /// <summary>
        /// ランチャ情報を定義します。
		/// </summary>
        private Int32 m_LaunchDispID;

        /// <summary>
        /// ボタン情報を定義します。
		/// </summary>
        private Int32 m_ButtonTypeID;

        /// <summary>
        /// ターゲット情報を定義します。
		/// </summary>
        private Point m_TargetLocate;

        /// <summary>
        /// ターゲット情報を定義します。
		/// </summary>
        private IntPtr m_TargetWindow;

        /// <summary>
        /// ターゲット情報を定義します。
		/// </summary>
        private IntPtr m_ParentWindow;

        /// <summary>
        /// 本クラスのインスタンスを初期化します。
        /// </summary>
        public ZWheelGUI ()
        {
             // CreateControl runs first so that this control has a window handle; the BeginInvoke
             // calls made from the hook thread need that handle.
             try
            {
                //コントロールの生成
                this.CreateControl();

                //GUIコントロール
                m_TaskTray = new TaskTray();
                // The launcher and scroller are created here on the constructing thread, and every
                // later show, hide and page change for them is queued onto this control's thread.
                m_Launcher = new Launcher();
                m_Scroller = new Scroller();

                //初回描画位置
                m_Launcher.Left = Int16.MinValue;
                // Each popup is shown once at -32768, -32768 (Int16.MinValue) and hidden again, so
                // its window is created and painted off-screen before any hook event needs it.
                m_Launcher.Top  = Int16.MinValue;
                m_Launcher.Visible = true;
                m_Launcher.Refresh();
                m_Launcher.Visible = false;
                m_Scroller.Left = Int16.MinValue;
                m_Scroller.Top  = Int16.MinValue;
                m_Scroller.Visible = true;
                m_Scroller.Refresh();
                m_Scroller.Visible = false;

                //ワーカスレッドの生成
                m_HookMain = new Thread(new ThreadStart(this.WorkerThread));
                // The context must exist before Start, because the worker passes it to
                // Application.Run and Dispose later ends that loop through it.
                m_HookInfo = new ApplicationContext();

                //ホックメイン実行
                m_HookMain.Start();
             }
            catch
            {
                //失敗した際は破棄
                base.Dispose(true);
                // If any step fails, the control is disposed before the exception is rethrown.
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
                try
                {                
                     // Under Mono ExitThread posts its quit to the context's MainForm, or else to
                     // a window of the first GUI thread, so it runs on the hook thread with the
                     // hidden form made there as MainForm; that ends the hook thread's loop. Join
                     // waits until both hooks are removed before the popups they feed are disposed.
                     while (m_HookExit == null) Thread.Sleep(1);
                     m_HookExit.Invoke(new MethodInvoker(delegate
                     {
                         m_HookInfo.MainForm = m_HookExit;
                         m_HookInfo.ExitThread();
                     }));
                     m_HookMain.Join();

                     //NULL処理
                     m_TaskTray?.Dispose();
                     m_Launcher?.Dispose();
                     m_Scroller?.Dispose();
                 }
                finally
                {
                    // base.Dispose(true) runs in finally, so the control is released even if
                    // ending the thread or disposing a popup throws.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// ワーカスレッドです。
        /// </summary>
        protected void WorkerThread ()
        {
            //メッセージループ
            using (MouseHook hkMouse = new MouseHook())
            using (KeyInHook hkKeyIn = new KeyInHook())
            using (Form hkExit = new Form())
            {
                //終了用フォーム（表示しない）
                IntPtr hExit = hkExit.Handle;
                // Reading Handle forces the hidden form's window to be created on this thread
                // before the field is published, because Dispose waits for the field and then
                // Invokes through that form.
                m_HookExit = hkExit;

                //イベント処理
                hkMouse.HookNotify += new MouseHookEventHandler(this.MouseNotify);
                // The handlers are attached before the loop starts and detached after
                // Application.Run returns, which is still inside the using block, before the hooks
                // themselves are disposed.
                hkKeyIn.HookNotify += new KeyInHookEventHandler(this.KeyInNotify);

                //実行
                Application.Run(m_HookInfo);

                //イベント処理
                 hkMouse.HookNotify -= new MouseHookEventHandler(this.MouseNotify);
                hkKeyIn.HookNotify -= new KeyInHookEventHandler(this.KeyInNotify);
            }
        }

        /// <summary>
        /// マウス入力を受け付けます。
        /// </summary>
        protected virtual void MouseNotify (Object sender, MouseHookEventArgs e)
        {
            //各種情報
            CommonSetting cmSetting = null;

            //NULL処理
            cmSetting = ZWheelApp.CurrentDocument.CommonSetting;

            //マウス情報参照
            switch (e.Message)
            {
                // For these button messages, e.WheelDelta is used as the index into ButtonInfos;
                // the press or release is swallowed only when that entry's type is not Nothing, so
                // unconfigured buttons reach other applications.
                case MouseHookMessage.MButtonDown:
                case MouseHookMessage.XButtonDown:
                case MouseHookMessage.MButtonUp:
                case MouseHookMessage.XButtonUp:
                    //ドライバメッセージ
                    e.HookCancel  = (cmSetting.ButtonInfos[e.WheelDelta].ButtonType != CommonSetting.ButtonType.Nothing);
                    break;

                // A move is swallowed only when CursorAction has wrapped the cursor to the
                // opposite edge.
                case MouseHookMessage.MouseMove:
                    //カーソル位置判定
                    e.HookCancel  = this.CursorAction(e.MousePoint);
                    break;

                // Wheel events are always swallowed, because MouseQueues either pages the launcher
                // or scrolls the target window itself; after this switch, every message is queued
                // to MouseQueues, including ones not listed here.
                case MouseHookMessage.MouseVWheel:
                case MouseHookMessage.MouseHWheel:
                    //ドライバメッセージ
                    e.HookCancel  = true;
                    break;
            }

            //非同期呼出し
            this.BeginInvoke(
                new MouseHookEventHandler(this.MouseQueues), new Object []{sender, e}
            );
        }

        /// <summary>
        /// マウス入力を受け付けます。
        /// </summary>
        protected virtual void MouseQueues (Object sender, MouseHookEventArgs e)
        {
            //各種情報
            CommonSetting          cmSetting = null;
            CommonSetting.ButtonInfo btSetting = null;
            CommonSetting.ButtonInfo btCancel  = null;

            ModuleArgs   mdArgs = null;

            //NULL処理
            cmSetting = ZWheelApp.CurrentDocument.CommonSetting;
            btSetting = btCancel  = null;
            mdArgs    = null;

            //マウス情報参照
            switch (e.Message)
            {
                case MouseHookMessage.MButtonDown:
                case MouseHookMessage.XButtonDown:
                // Left and right presses are included only so that a click outside a visible
                // launcher or scroller can close it; the configured-button check below accepts
                // only middle and extra buttons.
                case MouseHookMessage.LButtonDown:
                case MouseHookMessage.RButtonDown:
                    //マウスの押下
                    if (m_ButtonTypeID == 0)
                    {
                        //ボタン取得
                        Int32 entryIdx = e.WheelDelta;

                        //■ボタンの開始動作処理を行う。

                        //標準・他動作有効の場合
                        if (e.Message == MouseHookMessage.MButtonDown || e.Message == MouseHookMessage.XButtonDown)
                        {
                            //ターゲットロケート情報を設定
                            if (cmSetting.ButtonInfos[entryIdx].ButtonType != CommonSetting.ButtonType.Nothing)
                            {
                                //ボタンを取得
                                btSetting = cmSetting.ButtonInfos[entryIdx];

                                //ランチャとスクローラを非表示
                                if (m_Launcher.Visible)
                                {
                                    // A popup that is open at press time is hidden, and
                                    // m_LaunchDispID records which one: 1 for the launcher, 2 for
                                    // the scroller, 0 for neither. On release, a nonzero value
                                    // means this press only closed a popup.
                                    this.ShowLauncher(false);
                                    m_LaunchDispID = 0x01;
                                }
                                else if (m_Scroller.Visible)
                                {
                                    this.ShowScroller(false);
                                    m_LaunchDispID = 0x02;
                                }
                                else
                                {
                                    m_LaunchDispID = 0x00;
                                }

                                //マウスと対象ウィンドウを取得
                                 m_ButtonTypeID = (entryIdx + 1);
                                 m_TargetLocate = e.MousePoint;
                                m_TargetWindow  = ZWheelAPI.GetWindowFromPoint(this.m_TargetLocate);
                                m_ParentWindow  = ZWheelAPI.GetTopParentWindow(this.m_TargetWindow);

                                //ボタンの押下を開始
                                switch (btSetting.ButtonType)
                                {
                                    // A Standard press only records state; whether the launcher or
                                    // the scroller appears is decided by later movement or by the
                                    // release.
                                    case CommonSetting.ButtonType.Standard:
                                        break;

                                    //他動作有効の場合
                                    case CommonSetting.ButtonType.External:
                                        //モジュールを実行
                                        mdArgs = new ModuleArgs ();
                                        // An External module gets EnterButton with the press-time
                                        // target.
                                        mdArgs.TargetLocate = this.m_TargetLocate;
                                        mdArgs.TargetWindow = this.m_TargetWindow;
                                        mdArgs.ParentWindow = this.m_ParentWindow;
                                        btSetting.ModuleBase.EnterButton(mdArgs);
                                        break;
                                }

                                //以降の処理を行わない
                                break;
                            }

                        }

                        //■ボタン管理外の処理を行う。

                        //ランチャ後の処理
                        if (m_Launcher.Visible)
                        {
                            //ランチャのハンドルを取得
                            IntPtr hLaunch = m_Launcher.Handle;
                            // Reached for left and right presses and for unconfigured middle or
                            // extra presses, because a configured press leaves the outer switch
                            // earlier. A press whose window IsInternalWindow does not relate to
                            // the launcher closes the launcher, and a press on it leaves it open.
                            IntPtr hPoint = ZWheelAPI.GetWindowFromPoint(e.MousePoint);

                            //マウス座標とランチャ解放
                            if (!ZWheelAPI.IsInternalWindow(hLaunch, hPoint))
                            {
                                this.ShowLauncher(false);
                            }
                        }

                        //スクローラ後の処理
                        else if (m_Scroller.Visible)
                        {
                            //スクローラのハンドルを取得
                            IntPtr hScroll = m_Scroller.Handle;
                            // Same rule for the scroller, checked only when the launcher is not
                            // visible.
                            IntPtr hPoint = ZWheelAPI.GetWindowFromPoint(e.MousePoint);

                            //マウス座標とランチャ解放
                            if (!ZWheelAPI.IsInternalWindow(hScroll, hPoint))
                            {
                                this.ShowScroller(false);
                            }
                        }
                    }
                    break;

                case MouseHookMessage.MButtonUp:
                case MouseHookMessage.XButtonUp:
                    //マウスの離脱
                    if (m_ButtonTypeID != 0)
                    {
                        //ボタン取得
                        Int32 entryIdx = e.WheelDelta;

                        //■ボタンの終了動作処理を行う。
                        if ((m_ButtonTypeID == (entryIdx + 1)))
                        {
                            // Only the release of the button recorded at press is handled
                            // (m_ButtonTypeID equals entryIdx + 1); releasing any other button
                            // while one is held is ignored.
                            btCancel = cmSetting.ButtonInfos[entryIdx];
                            switch (btCancel.ButtonType)
                            {
                                case CommonSetting.ButtonType.Standard:
                                    // Standard release order: if the press closed a popup, nothing
                                    // more happens. Otherwise, a popup that is still open, such as
                                    // a scroller opened by dragging, is closed. Otherwise Shift
                                    // held opens the scroller at the press point, and no Shift
                                    // opens the launcher there.
                                    if (m_LaunchDispID != 0x00){}
                                    else if (m_Launcher.Visible || m_Scroller.Visible)
                                    {
                                        this.ShowLauncher(false);
                                        this.ShowScroller(false);
                                    }
                                    else if (ZWheelAPI.IsPressKeyboard(Keys.ShiftKey))
                                    {
                                        this.ShowScroller(true);
                                    }
                                    else
                                    {
                                        this.ShowLauncher(true);
                                    }
                                    break;

                                case CommonSetting.ButtonType.External:
                                    //モジュールを実行
                                    mdArgs = new ModuleArgs();
                                    mdArgs.TargetLocate = m_TargetLocate;
                                    mdArgs.TargetWindow = m_TargetWindow;
                                    mdArgs.ParentWindow = m_ParentWindow;
                                    // The module gets LeaveButton and then ExecCommand, both with
                                    // the target captured at press, not the release point.
                                    btCancel.ModuleBase.LeaveButton(mdArgs);
                                    btCancel.ModuleBase.ExecCommand(mdArgs);
                                    break;
                            }

                            //ボタン解放
                            m_LaunchDispID = 0x00;
                            // Clearing every field returns to the idle state (m_ButtonTypeID 0)
                            // that the press branch requires before it accepts a new button.
                            m_ButtonTypeID = 0x00;
                            m_TargetLocate = Point.Empty;
                            m_TargetWindow = IntPtr.Zero;
                            m_ParentWindow = IntPtr.Zero;
                        }
                    }
                    break;


                // Every move refreshes the tray status text, whether or not a button is held.
                case MouseHookMessage.MouseMove:
                    //マウスの移動

                    //現在のステータス情報を更新
                    this.UpdateStatus();

                    //ボタンの押下時移動
                    if (m_ButtonTypeID != 0)
                    {
                        //ボタンを取得
                        Int32 entryIdx = m_ButtonTypeID - 1;
                        // The entry index is recovered by removing the one added at press.
                        btCancel = cmSetting.ButtonInfos[entryIdx];

                        switch (btCancel.ButtonType)
                        {
                            case CommonSetting.ButtonType.Standard:
                                //スクローラが非表示、かつ座標移動が認められた場合
                                if (!m_Scroller.Visible)
                                {
                                    // With a Standard button held, a move of more than 3 pixels on
                                    // either axis from the press point opens the scroller: a press
                                    // at (100,100) then (104,100) opens it, and (103,103) does
                                    // not. Clearing m_LaunchDispID makes the later release close
                                    // the scroller.
                                    if (Math.Abs(e.MousePoint.X - m_TargetLocate.X) > 3 || Math.Abs(e.MousePoint.Y - m_TargetLocate.Y) > 3)
                                    {
                                        this.ShowScroller(true);
                                        m_LaunchDispID = 0x00;
                                    }
                                }
                                break;
                        }
                    }
                    break;

                // With no button held, a horizontal wheel pages a visible launcher, or else
                // scrolls the window under the cursor unless the scroller is showing.
                case MouseHookMessage.MouseHWheel:
                    //マウスのスクロール
                    if (m_ButtonTypeID == 0)
                    {
                        //ランチャ表示時
                        if (m_Launcher.Visible)
                        {
                            //ランチャスクロール
                            this.ScrollLaunch(e.WheelDelta);
                        }
                        else
                        {
                            //スクロール動作
                            if (!m_Scroller.Visible)
                            {
                                this.ScrollWindow(e.MousePoint, ZWheelAPI.ScrollType.Horz, e.WheelDelta);
                            }
                        }
                    }
                    break;

                // The vertical wheel follows the same rules; both wheel axes page the launcher in
                // the same way.
                case MouseHookMessage.MouseVWheel:
                    //マウスのスクロール
                    if (m_ButtonTypeID == 0)
                    {
                        //ランチャ動作時
                        if (m_Launcher.Visible)
                        {
                            //ランチャスクロール
                            this.ScrollLaunch(e.WheelDelta);
                        }
                        else
                        {
                            //スクロール動作
                            if (!m_Scroller.Visible)
                            {
                                this.ScrollWindow(e.MousePoint, ZWheelAPI.ScrollType.Vert, e.WheelDelta);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// キーボードイベントを受け付ける。
        /// </summary>
        protected virtual void KeyInNotify (Object sender, KeyInHookEventArgs e)
        {
            //非同期呼出し
            this.BeginInvoke(
                new KeyInHookEventHandler(this.KeyInQueues), new Object []{sender, e}
            );
        }

        /// <summary>
        /// キーボードイベントを受け付ける。
        /// </summary>
        protected virtual void KeyInQueues (Object sender, KeyInHookEventArgs e)
        {
            //キーイベント受付
            switch (e.Message)
            {
                // Any key other than a Control or Shift variant closes both popups. Control and
                // Shift leave them open, and Shift is the key a Standard release checks to choose
                // the scroller.
                case KeyInHookMessage.NormalKeyDown:
                case KeyInHookMessage.SystemKeyDown:
                    //CTRLキー判定
                    if (e.KeyCode != Keys.ControlKey   && e.KeyCode != Keys.LControlKey && e.KeyCode != Keys.RControlKey &&
                        e.KeyCode != Keys.ShiftKey     && e.KeyCode != Keys.LShiftKey   && e.KeyCode != Keys.RShiftKey )
                    {
                        //ランチャ動作時
                        if (m_Launcher.Visible || m_Scroller.Visible)
                        {
                            //ランチャ解放
                            this.ShowLauncher(false);
                            this.ShowScroller(false);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// ステータス表示を更新する。
        /// </summary>
        protected virtual void UpdateStatus ()
        {
            //各種情報
            ScrollSetting                scSetting = null;
            ScrollSetting.ActionInfo     actInfo   = null;
            ZWheelAPI.TargetInfo         tgInfo    = null;

            //ステータス情報
            IntPtr hwPoint = IntPtr.Zero;

            String szExecute = null;
            String szClass = null;
            String szAction = null;
            String szStatus = null;

            String szHticks = null;
            String szVticks = null;

            String szScroll = null;

            //XY座標情報
            String szBaseX = null;
            String szBaseY = null;

            //NULL処理
            scSetting = ZWheelApp.CurrentDocument.ScrollSetting;
            szAction  = szStatus = null;
            szExecute = szClass  = null;
            tgInfo    = null;
            actInfo   = null;

            //ステータスが表示中の場合
            if (m_TaskTray.StatusVisible)
            {
                //タスクトレイのステータス情報を更新
                szStatus = String.Empty;

                //マウス座標のウィンドウを取得
                Point cpPoint = ZWheelAPI.GetCursorPosition();
                // Nothing below runs unless the tray status is visible. szStatus starts empty, so
                // a cursor over no window blanks the status.
                hwPoint = ZWheelAPI.GetWindowFromPoint(cpPoint);

                //カーソル上にウィンドウ表示時
                if (hwPoint != IntPtr.Zero)
                {
                    //実行ファイル名を取得
                    szExecute = System.IO.Path.GetFileName(ZWheelAPI.GetExecuteFilePath(hwPoint));
                    // szExecute holds only the file name part, the same key that ScrollWindow
                    // passes to GetActionInfo, so the status describes the setting scrolling will
                    // use.
                    szClass = ZWheelAPI.GetWindowClassName(hwPoint);

                    //動作情報を取得
                    szAction = String.Empty;

                    //ウィンドウ情報を取得
                    tgInfo = ZWheelAPI.GetTargetInfo(hwPoint);
                    // An app left at Auto is resolved here: with no scroll bar info it becomes
                    // Normal, otherwise Custom, on the copy that GetActionInfo hands out.
                    actInfo = scSetting.GetActionInfo(szExecute, szClass);
                    // If either lookup is null, the action part stays empty, but the position and
                    // target are still shown.
                    if (tgInfo != null && actInfo != null)
                    {
                        //ステータス情報をチェック
                        if (actInfo.ActionState == ScrollSetting.ActionType.Auto)
                        {
                            if (tgInfo.HxScrollInfo == null &&
                                tgInfo.VxScrollInfo == null)
                            {
                                actInfo.ActionState = ScrollSetting.ActionType.Normal;
                            }
                            else
                            {
                                actInfo.ActionState = ScrollSetting.ActionType.Custom;
                            }
                        }

                        //標準・特殊動作ごとに生成
                        if (actInfo.ActionState == ScrollSetting.ActionType.Normal)
                        {
                            //ステータス文字列
                             szBaseX = (actInfo.ScrollFlipX ? "逆" : "正");
                             // For Normal, each axis shows one of two marks chosen by ScrollFlipX
                             // or ScrollFlipY.
                             szBaseY = (actInfo.ScrollFlipY ? "逆" : "正");
                            szAction = String.Format("標準スクロール: X={0}, Y={1}", szBaseX, szBaseY);
                        }
                        else if (actInfo.ActionState == ScrollSetting.ActionType.Custom)
                        {
                            //ステータス文字列
                               szScroll = "なし";
                            // For Custom, the scroll kind is chosen in priority order:
                            // DirectScroll, then InhereScroll, then any scroll bar info, else the
                            // default. Line counts show ScrollLineX or ScrollLineY only for an
                            // axis with scroll bar info, and 0 otherwise.
                            if (tgInfo.DirectScroll)   szScroll = "直接";
                            else if (tgInfo.InhereScroll)   szScroll = "内包";
                            else if (tgInfo.HxScrollInfo != null ||
                                tgInfo.VxScrollInfo != null) szScroll = "隣接";

                                 szHticks = (tgInfo.HxScrollInfo != null ? actInfo.ScrollLineX.ToString() : "0");
                                 szVticks = (tgInfo.VxScrollInfo != null ? actInfo.ScrollLineY.ToString() : "0");
                            szAction = String.Format("特殊スクロール({0}): X={1}, Y={2}", szScroll, szHticks, szVticks);
                        }
                    }


                    //情報を更新
                    szStatus = String.Format("【位置】 {0}, {1}\r\n【対象】 {2} [{3}]\r\n【動作】 {4}\r\n",
                              cpPoint.X, cpPoint.Y, szExecute, szClass, szAction);
                }

                //ステータスを更新
                m_TaskTray.StatusContent = szStatus;
            }
        }

        /// <summary>
        /// ランチャ表示
        /// </summary>
        protected virtual Boolean ShowLauncher (Boolean visible)
        {
            //ランチャ表示状態を更新
            if (m_Launcher.Visible != visible)
            {
                // Nothing happens unless visibility actually changes. When shown, the launcher is
                // centred on the press point: for (500,400) and a 200 by 160 launcher, Left is 400
                // and Top is 320.
                if (visible)
                {
                    //クリック位置を設定
                    m_Launcher.TargetLocate = m_TargetLocate;
                    m_Launcher.TargetWindow = m_TargetWindow;
                    m_Launcher.ParentWindow = m_ParentWindow;

                    //クリック位置設定
                    m_Launcher.Left = (m_TargetLocate.X - (m_Launcher.Width / 2));
                    m_Launcher.Top  = (m_TargetLocate.Y - (m_Launcher.Height / 2));
                    ZWheelAPI.DisplayPopupWindow(m_Launcher.Handle);
                    m_Launcher.Visible = true;

                    //再描画
                    m_Launcher.Refresh();
                }
                else
                {
                    //ウィンドウを解放
                    m_Launcher.Visible = false;
                }
            }
            // The result is true on every path.
            return true;
        }

        /// <summary>
        /// スクローラ表示
        /// </summary>
        protected virtual Boolean ShowScroller (Boolean visible)
        {
            //ランチャ表示状態を更新
            if (m_Scroller.Visible != visible)
            {
                // Same pattern as ShowLauncher: the scroller is centred on the press point and
                // given the press-time target windows.
                if (visible)
                {
                    //急所位置を設定
                    m_Scroller.TargetLocate = m_TargetLocate;
                    m_Scroller.TargetWindow = m_TargetWindow;
                    m_Scroller.ParentWindow = m_ParentWindow;

                    //クリック位置設定
                    m_Scroller.Left = (m_TargetLocate.X - (m_Scroller.Width / 2));
                    m_Scroller.Top  = (m_TargetLocate.Y - (m_Scroller.Height / 2));
                    ZWheelAPI.DisplayPopupWindow(m_Scroller.Handle);
                    m_Scroller.Visible = true;
                }
                else
                {
                    //ウィンドウを解放
                    m_Scroller.Visible = false;
                }
            }
            return true;
        }

        /// <summary>
        /// ランチャの表示更新
        /// </summary>
        protected virtual Boolean ScrollLaunch (Int32 wDelta)
        {
            //各種情報
            LaunchSetting lsSetting = null;
            lsSetting = ZWheelApp.CurrentDocument.LaunchSetting;

            //ページングの計算
            Int32 maxSize = lsSetting.MatrixSizeP - 1, minSize = 0;
            // A positive delta moves to the next page and a negative delta to the previous one,
            // wrapping in both directions: with MatrixSizeP 3, page 2 goes to 0 and page 0 goes to
            // 2. A zero delta changes nothing and does not refresh the buttons.
            if (wDelta > 0)
            {
                lsSetting.CurrentPage++;
                if (lsSetting.CurrentPage > maxSize)
                {
                    lsSetting.CurrentPage = minSize;
                }
                m_Launcher.UpdateButtons();
            }
            else if (wDelta < 0)
            {
                lsSetting.CurrentPage--;
                if (lsSetting.CurrentPage < minSize)
                {
                    lsSetting.CurrentPage = maxSize;
                }
                m_Launcher.UpdateButtons();
            }
            return true;
        }

        /// <summary>
        /// マウスカーソルを移動します。
        /// </summary>
        protected virtual Boolean CursorAction (Point cPoint)
        {
            //各種情報
            Boolean        toFlag    = false;
            Int32          horzWidth, vertHeight;
            CursorSetting  cuSetting = null;
            cuSetting = ZWheelApp.CurrentDocument.CursorSetting;

            //幅を取得
               toFlag = false;
            // Only the primary screen's bounds are used. Point is a struct, so changing cPoint
            // does not affect the caller's value.
            horzWidth = Screen.PrimaryScreen.Bounds.Width;
            vertHeight = Screen.PrimaryScreen.Bounds.Height;

            //実行
            if (cuSetting.WarpCursorX)
            {
                // With a width of 1920, X = -5 becomes 1915 and X = 1925 becomes 5; X = 1920
                // itself is not moved. The returned flag tells MouseNotify to swallow the original
                // move.
                if (cPoint.X < 0)
                {
                    cPoint.X += horzWidth;
                    toFlag = true;
                }
                if (cPoint.X > horzWidth)
                {
                    cPoint.X -= horzWidth;
                    toFlag = true;
                }
            }
            if (cuSetting.WarpCursorY)
            {
                if (cPoint.Y < 0)
                {
                    cPoint.Y += vertHeight;
                    toFlag = true;
                }
                if (cPoint.Y > vertHeight)
                {
                    cPoint.Y -= vertHeight;
                    toFlag = true;
                }
            }
            if (toFlag)
            {
                //座標移動
                System.Windows.Forms.Cursor.Position = cPoint;
            }
            return toFlag;
        }

        /// <summary>
        /// マウスカーソル位置のウィンドウをスクロールします。
        /// </summary>
        protected virtual Boolean ScrollWindow (Point cPoint, ZWheelAPI.ScrollType wStyle, Int32 wDelta)
        {
            //各種情報
            Boolean                  okScroll = false;
            IntPtr                   ccWindow = IntPtr.Zero;
            ScrollSetting            scSetting = null;
            ScrollSetting.ActionInfo actInfo   = null;
            scSetting = ZWheelApp.CurrentDocument.ScrollSetting;

            //対象範囲情報
            ccWindow = ZWheelAPI.GetWindowFromPoint(cPoint);
            // With no window under the cursor, nothing is scrolled and false is returned.
            if (ccWindow != IntPtr.Zero)
            {
                //対象ウィンドウコントロールを取得
                ZWheelAPI.TargetInfo tgInfo = ZWheelAPI.GetTargetInfo(ccWindow);

                //対象ウィンドウ設定を取得
                String szName = System.IO.Path.GetFileName(ZWheelAPI.GetExecuteFilePath(ccWindow));
                String szCtrl = ZWheelAPI.GetWindowClassName(ccWindow);
                actInfo = scSetting.GetActionInfo(szName, szCtrl);

                //ウィンドウ情報をチェック
                if (actInfo.ActionState == ScrollSetting.ActionType.Auto)
                {
                    // Auto is resolved in the same way as in UpdateStatus: no scroll bar info
                    // means Normal, otherwise Custom.
                    if (tgInfo.HxScrollInfo == null &&
                        tgInfo.VxScrollInfo == null)
                    {
                        actInfo.ActionState = ScrollSetting.ActionType.Normal;
                    }
                    else
                    {
                        actInfo.ActionState = ScrollSetting.ActionType.Custom;
                    }
                }

                //スクロール動作
                if (actInfo.ActionState == ScrollSetting.ActionType.Normal)
                {
                    //標準スクロール
                    okScroll = ZWheelAPI.NormalScroll(cPoint, wStyle, wDelta, tgInfo, actInfo.ScrollFlipX, actInfo.ScrollFlipY);
                }
                else if (actInfo.ActionState == ScrollSetting.ActionType.Custom)
                {
                    //特殊スクロール (画面方向 or ジャンプ移動)
                    if (wStyle == ZWheelAPI.ScrollType.Vert)
                    {
                        // For Custom, the vertical delta keeps its sign and the horizontal delta
                        // is negated. Shift then swaps the axis after the sign is chosen, so a
                        // horizontal delta of 120 with Shift becomes a vertical scroll of -120.
                        wDelta = +wDelta;

                        //SHIFTキー押下 =方向変更
                        if (ZWheelAPI.IsPressKeyboard(Keys.ShiftKey))
                        {
                            wStyle = ZWheelAPI.ScrollType.Horz;
                        }
                    }
                    else if (wStyle == ZWheelAPI.ScrollType.Horz)
                    {
                        wDelta = -wDelta;

                        //SHIFTキー押下 =方向変更
                        if (ZWheelAPI.IsPressKeyboard(Keys.ShiftKey))
                        {
                            wStyle = ZWheelAPI.ScrollType.Vert;
                        }
                    }
                    // The per-application line counts for each axis go to CustomScroll with the
                    // possibly swapped axis and delta.
                    okScroll = ZWheelAPI.CustomScroll(cPoint, wStyle, wDelta, tgInfo, actInfo.ScrollLineX, actInfo.ScrollLineY);
                }
            }
            return okScroll;
        }
    }
}
