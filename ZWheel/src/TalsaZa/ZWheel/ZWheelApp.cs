/*
 * Keeps the program's single ZWheelApp instance, which owns the shared Resource, Function and
 * Document objects and loads and saves the settings document. Main creates the instance, and the
 * settings are read from the roaming application data folder, then from a file beside the
 * executable, and otherwise set to defaults. Main then runs the message loop while a ZWheelGUI
 * lives, and finally saves and releases the document. The nested Binder limits which types
 * deserialization may create.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.InteropServices;                             //##### For using Windows API
using System.Runtime.Serialization;							      //##### For using File Serializer
using System.Runtime.Serialization.Formatters.Binary;             //##### For using File Serializer
using System.Windows.Forms;
using TalsaZa.ZWheel.Properties;

namespace TalsaZa.ZWheel
{
	internal class ZWheelApp : IDisposable
	{
		/// <summary>
		/// Set by CreateInstance and cleared by DeleteInstance; the Current properties dereference
		/// it, so they throw NullReferenceException outside that span.
		/// </summary>
		static private ZWheelApp m_Instance;

		//
		// Common Object
		//
		private Resource	m_Resource;
		private Function	m_Function;
		private Document	m_Document;


        /// <summary>
        /// Resolves each type name read from the settings file while the document is deserialized.
        /// </summary>
        private sealed class Binder : SerializationBinder
        {
            /// <summary>
            /// Joins the type and assembly names and rewrites any four-part ZWheel version to the
            /// running assembly's version, so files written by other builds still resolve. It then
            /// throws unless IsSettingType accepts the type; the exception aborts Deserialize, and
            /// LoadDocument's catch moves on to its next source.
            /// </summary>
            public override Type BindToType(string asmName, string typName)
            {
                string typeName  = String.Format("{0}, {1}", typName, asmName);
                string expectedAssemblyNameFormat        = @"(ZWheel,\s*Version)=\d+\.\d+\.\d+\.\d+";
                string expectedAssemblyNameReplaceFormat = @"$1=" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                typeName = System.Text.RegularExpressions.Regex.Replace(typeName,
                                                                        expectedAssemblyNameFormat,
                                                                        expectedAssemblyNameReplaceFormat,
                                                                        System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                Type type = Type.GetType(typeName);
                if (type == null || !IsSettingType(type))
                {
                    throw new SerializationException(String.Format("Unexpected type in settings file: {0}", typeName));
                }
                return type;
            }

            /// <summary>
            /// Accepts arrays by their element type, any type from this assembly, any value type,
            /// string, and generic types from the core library's System.Collections.Generic
            /// namespace whose arguments are object or themselves accepted. List&lt;int&gt; passes;
            /// List&lt;Form&gt; fails, since Form is a reference type from another assembly.
            /// </summary>
            private static bool IsSettingType(Type type)
            {
                if (type.IsArray)
                {
                    return IsSettingType(type.GetElementType());
                }
                if (type.Assembly == typeof(ZWheelApp).Assembly || type.IsValueType || type == typeof(string))
                {
                    return true;
                }
                if (type.IsGenericType && type.Assembly == typeof(object).Assembly && type.Namespace == typeof(System.Collections.Generic.List<>).Namespace)
                {
                    foreach (Type argument in type.GetGenericArguments())
                    {
                        if (argument != typeof(object) && !IsSettingType(argument))
                        {
                            return false;
                        }
                    }
                    return true;
                }
                return false;
            }
        }


		/// <summary>
		/// Starts with default-constructed members; LoadDocument may later replace m_Document with
		/// a deserialized one.
		/// </summary>
		private ZWheelApp()
		{
			m_Resource	= new Resource();
			m_Function	= new Function();
			m_Document	= new Document();
		}


        private void ReleaseResources()
        {
			// Do nothing
        }


        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseResources();
            }
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


		/// <summary>
		/// Only the first call builds the instance; later calls do nothing until DeleteInstance
		/// clears it. The null checks run after loading because a loaded document may lack any of
		/// the four settings objects, and RestoreSettings runs last so it sees all four filled.
		/// </summary>
		static public	void		CreateInstance()
		{
			if(m_Instance == null)
			{
				m_Instance = new ZWheelApp();
				m_Instance.LoadDocument();

				// It isn't serialized
				if(m_Instance.m_Document.CommonSetting		== null) m_Instance.m_Document.CommonSetting = new CommonSetting();
				if(m_Instance.m_Document.CursorSetting		== null) m_Instance.m_Document.CursorSetting = new CursorSetting();
				if(m_Instance.m_Document.ScrollSetting		== null) m_Instance.m_Document.ScrollSetting = new ScrollSetting();
				if(m_Instance.m_Document.LaunchSetting		== null) m_Instance.m_Document.LaunchSetting = new LaunchSetting();

				m_Instance.m_Document.RestoreSettings();
			}
		}


		/// <summary>
		/// Saves before ReleaseSettings, so the file receives the document as it stood while
		/// running; afterwards m_Instance is null and CreateInstance can build a fresh one.
		/// </summary>
		static public	void		DeleteInstance()
		{
			if (m_Instance != null)
			{
				m_Instance.SaveDocument();
				m_Instance.m_Document.ReleaseSettings();
				m_Instance.Dispose();
				m_Instance = null;
			}
		}
		

		/// <summary>
		/// 常駐を開始し、タスクトレイの終了まで動作します。
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Application.Run without a form runs the message loop until Application.Exit is
			// called; the using block disposes the GUI before the settings are saved.
			ZWheelApp.CreateInstance();
			using (ZWheelGUI zwGUI = new ZWheelGUI())
			{
				Application.Run();
			}
			ZWheelApp.DeleteInstance();
		}


		/// <summary>
		/// エラーの内容をメッセージボックスに表示します。
		/// </summary>
		static public	void		WinError(string message, string detail)
		{
			MessageBox.Show(message + "\r\n\r\n" + detail, "ZWheel", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}


		static public	ZWheelApp	CurrentInstance
		{
			get { return(m_Instance); }
		}


		static public	Resource	CurrentResource
		{
            get { return(m_Instance.m_Resource); }
		}


		static public	Function	CurrentFunction
		{
            get { return(m_Instance.m_Function); }
		}


		static public	Document	CurrentDocument
		{
            get { return(m_Instance.m_Document); }
		}


		/// <summary>
		/// Tries the application data file first and the file beside the executable second, each
		/// with a fresh formatter carrying the Binder. m_Document is assigned only after
		/// Deserialize succeeds, so a failed read leaves the constructor's document, which
		/// DefaultSettings fills when both attempts fail.
		/// </summary>
		public virtual void	LoadDocument()
		{
			string path = null;
			BinaryFormatter sFormatter = null;

			try
			{
				sFormatter = new BinaryFormatter();
                // These formatter settings match SaveDocument's, and every type name the file
                // carries passes through the Binder.
                sFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                sFormatter.TypeFormat     = System.Runtime.Serialization.Formatters.FormatterTypeStyle.TypesAlways;
                sFormatter.Binder         = new ZWheelApp.Binder();
				path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\";
				path = path + @"TalsaZa\ZWheel" + @"\";
				path = path + @"1.0" + @"\";
				path = path + @"ZWheel.dat";

				using(FileStream fromFileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
				m_Document = (Document)sFormatter.Deserialize(fromFileStream);
			}
			catch(Exception)
			{
				try
				{
					sFormatter = new BinaryFormatter();
                    sFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                    sFormatter.TypeFormat     = System.Runtime.Serialization.Formatters.FormatterTypeStyle.TypesAlways;
                    sFormatter.Binder         = new ZWheelApp.Binder();
					path = AppDomain.CurrentDomain.BaseDirectory;
					path = path + @"ZWheel.dat";
					using(FileStream fromFileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
					m_Document = (Document)sFormatter.Deserialize(fromFileStream);
				}
				catch(Exception)
				{
					m_Document.DefaultSettings();
				}
			}
		}


		/// <summary>
		/// Writes only to the application data path, creating its folder first; FileMode.Create
		/// replaces any earlier file. Every exception is swallowed, so a failed save shows no
		/// message.
		/// </summary>
		public virtual void	SaveDocument()
		{
			string path = null;
			BinaryFormatter sFormatter = null;

			try
			{
				sFormatter = new BinaryFormatter();
                sFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                sFormatter.TypeFormat     = System.Runtime.Serialization.Formatters.FormatterTypeStyle.TypesAlways;
				path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				path = path + @"\" + @"TalsaZa\ZWheel";
				path = path + @"\" + @"1.0";
				path = path + @"\" + @"ZWheel.dat";
				try
				{
					// If this fails and the folder is missing, the FileStream below throws and the
					// outer catch ends the save.
					Directory.CreateDirectory(Path.GetDirectoryName(path));
				}
				catch(Exception)
				{
					;
				}
				using(FileStream toFileStream = new FileStream(path, FileMode.Create, FileAccess.Write))
				sFormatter.Serialize(toFileStream, m_Document);
			}
			catch(Exception)
			{
				;
			}
		}
	}
}
