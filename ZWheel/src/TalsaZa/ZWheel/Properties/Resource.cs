/*
 * Reads icons, bitmaps, strings and objects by key from the resources named after this class,
 * through one ResourceManager per instance.
 */
using System;
using System.Drawing;
using System.Resources;

namespace TalsaZa.ZWheel.Properties
{
	/// <summary>
	/// ZWheel アセンブリのリソース（Resource.resx）をキーで読み出します。
	/// </summary>
	internal class Resource
	{
		private readonly ResourceManager m_Manager = new ResourceManager(typeof(Resource));

		public Icon GetIcon(String key)
		{
			// A missing key gives null; a resource of another type makes the cast throw.
			return (Icon)m_Manager.GetObject(key);
		}

		public Bitmap GetBitmap(String key)
		{
			return (Bitmap)m_Manager.GetObject(key);
		}

		public String GetString(String key)
		{
			return m_Manager.GetString(key);
		}

		public Object GetObject(String key)
		{
			return m_Manager.GetObject(key);
		}
	}
}
