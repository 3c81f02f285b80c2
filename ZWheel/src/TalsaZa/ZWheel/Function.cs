/*
 * Scans the Plugin folder beside the running assembly, loads each DLL there in ordinal name order
 * and keeps every concrete class derived from ModuleBase, then enumerates that list. A missing
 * folder yields an empty list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace TalsaZa.ZWheel
{
	/// <summary>
	/// ZWheel.exe と同じ場所の Plugin フォルダにあるアセンブリの機能モジュール型の一覧です。
	/// </summary>
	internal class Function : IEnumerable<Type>
	{
		private readonly List<Type> m_ModuleTypes = new List<Type>();

		public Function()
		{
			String path = Path.Combine(Path.GetDirectoryName(typeof(Function).Assembly.Location), "Plugin");
			if (Directory.Exists(path))
			{
				String[] files = Directory.GetFiles(path, "*.dll");
				// Sorting fixes the type order, and so which of two types with the same full name
				// Document.CreateModule finds first.
				Array.Sort(files, StringComparer.Ordinal);
				foreach (String file in files)
				{
					foreach (Type type in Assembly.LoadFrom(file).GetTypes())
					{
						if (type.IsSubclassOf(typeof(ModuleBase)) && !type.IsAbstract)
						{
							m_ModuleTypes.Add(type);
						}
					}
				}
			}
		}

		public IEnumerator<Type> GetEnumerator()
		{
			return m_ModuleTypes.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
