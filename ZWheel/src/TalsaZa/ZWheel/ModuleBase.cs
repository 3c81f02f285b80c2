/*
 * Base class whose virtual methods are called for a placed module; each default does nothing,
 * returns null for text and images, and returns false from ExecCommand. Document.CreateModule sets
 * Data right after creating the instance.
 */
using System;
using System.Drawing;

namespace TalsaZa.ZWheel
{
	/// <summary>
	/// 機能モジュールの基底クラスです。プラグインはこれを継承します。
	/// </summary>
	public class ModuleBase
	{
		/// <summary>
		/// モジュールの設定データです。
		/// </summary>
		public ModuleData Data { get; set; }

		/// <summary>吹出しに表示する文字列</summary>
		public virtual String GetPopupText()
		{
			return null;
		}

		/// <summary>ボタンの前景画像</summary>
		public virtual Bitmap GetForeImage(ImageType type)
		{
			return null;
		}

		/// <summary>ボタンの背景画像</summary>
		public virtual Bitmap GetBackImage(ImageType type)
		{
			return null;
		}

		/// <summary>ボタンを押したとき</summary>
		public virtual void EnterButton(ModuleArgs args)
		{
		}

		/// <summary>ボタンを離したとき</summary>
		public virtual void LeaveButton(ModuleArgs args)
		{
		}

		/// <summary>コマンドを実行します。実行したら true を返し、ランチャを閉じます。</summary>
		public virtual Boolean ExecCommand(ModuleArgs args)
		{
			return false;
		}
	}
}
