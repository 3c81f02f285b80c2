namespace TalsaZa.Utility
{
    /// <summary>
    /// インスタンス別キーフック 定義
    /// </summary>
    #region キーの状態を表す
    enum KeyInHookMessage
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// Key Pressed.
        /// </summary>
        NormalKeyDown,
        /// <summary>
        /// Key Released.
        /// </summary>
        NormalKeyUp,
        /// <summary>
        /// System Key Pressed.
        /// </summary>
        SystemKeyDown,
        /// <summary>
        /// System Key Released.
        /// </summary>
        SystemKeyUp
    }
    #endregion
    #region プロセックイベントのデリゲート
    /// <summary>
    /// キーフックイベント用デリゲートクラス
    /// </summary>
    internal delegate void KeyInHookEventHandler(object sender, KeyInHookEventArgs e);
    #endregion
}
