/*
 * A saved string-to-object dictionary holding one module's settings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalsaZa.ZWheel
{
	/// <summary>
	/// モジュールの設定データです。設定ファイルに保存されます。
	/// </summary>
	[Serializable]
	public class ModuleData : Dictionary<String, Object>
	{
		public ModuleData()
		{
		}

		/// <summary>
		/// Dictionary is deserialized through ISerializable, so a derived type needs this
		/// constructor for BinaryFormatter to rebuild it.
		/// </summary>
		protected ModuleData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// 本データの内容を other の内容で置き換えます。
		/// </summary>
		public void CopyTo(ModuleData other)
		{
			// Clearing first removes keys that other does not have.
			Clear();
			foreach (KeyValuePair<String, Object> pair in other)
			{
				this[pair.Key] = pair.Value;
			}
		}
	}
}
