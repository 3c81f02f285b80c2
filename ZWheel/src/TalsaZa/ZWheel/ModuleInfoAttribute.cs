/*
 * Describes a module class through resource keys; each getter builds a ComponentResourceManager
 * over the Resource type and reads the keyed string or icon on every call. The two virtual methods
 * let a derived attribute supply a settings-page image and a setup dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace TalsaZa.ZWheel
{
	/// <summary>
	/// 機能モジュールの情報を示す属性です。文字列とアイコンは Resource の型のリソースから読みます。
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public class ModuleInfoAttribute : Attribute
	{
		public Type Resource { get; set; }
		public String PartKey { get; set; }
		public String NameKey { get; set; }
		public String NoteKey { get; set; }
		public String IconKey { get; set; }
		public String Version { get; set; }

		/// <summary>分類名</summary>
		public String GetModulePart()
		{
			return new ComponentResourceManager(Resource).GetString(PartKey);
		}

		/// <summary>モジュール名</summary>
		public String GetModuleName()
		{
			return new ComponentResourceManager(Resource).GetString(NameKey);
		}

		/// <summary>説明</summary>
		public String GetModuleNote()
		{
			return new ComponentResourceManager(Resource).GetString(NoteKey);
		}

		/// <summary>モジュール一覧の 32 x 32 の画像</summary>
		public Bitmap GetModuleBitmap()
		{
			Icon icon = (Icon)new ComponentResourceManager(Resource).GetObject(IconKey);
			// The icon is scaled to 32 by 32 whatever its own size.
			return new Bitmap(icon.ToBitmap(), new Size(32, 32));
		}

		/// <summary>設定画面のボタンに表示する画像</summary>
		public virtual Bitmap GetButtonBitmap(ModuleData data)
		{
			return null;
		}

		/// <summary>設定ダイアログを表示し、OK なら true を返します。</summary>
		public virtual Boolean ShowSetupDialog(ModuleData data)
		{
			// With no dialog, setup counts as accepted.
			return true;
		}
	}
}
