/*
 * Reads and writes one XML file of type T whose location is fixed at construction. The path is
 * built from the folder, a slash, the file name, a dot and the extension enum member's name.
 * ReadData and SaveData rebuild that path on every call and use an XmlSerializer for T.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace GalneLin
{
	public class SerializerBase<T>
	{
		private string m_filePath;

		private string m_fileName;

		private eFileExtension m_extension;

		public SerializerBase(string a_filePath, string a_fileName, eFileExtension a_extension)
		{
			this.m_filePath = a_filePath;
			this.m_fileName = a_fileName;
			this.m_extension = a_extension;
		}

		~SerializerBase()
		{
		}

		/// <summary>
		/// Returns default(T) when the file does not exist or when opening or deserializing fails,
		/// because exceptions are swallowed here; the finally block closes any stream that was
		/// opened.
		/// </summary>
		public T ReadData()
		{
			string text = this.m_filePath + "/" + this.m_fileName + "." + this.m_extension.ToString();
			Stream stream = null;
			T result = default(T);
			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
				if (File.Exists(text))
				{
					stream = new FileStream(text, FileMode.Open, FileAccess.Read);
					result = (T)xmlSerializer.Deserialize(stream);
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (stream != null)
				{
					stream.Close();
				}
			}
			return result;
		}

		/// <summary>
		/// Creates the folder if needed and overwrites any existing file, since FileMode.Create
		/// truncates it; on any failure it logs the exception and returns false.
		/// </summary>
		public bool SaveData(T a_data, bool a_sholudDeleteExisting)
		{
			string text = this.m_filePath + "/" + this.m_fileName + "." + this.m_extension.ToString();
			try
			{
				if (!Directory.Exists(this.m_filePath + "/"))
				{
					Directory.CreateDirectory(this.m_filePath + "/");
				}
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
				Stream stream = new FileStream(text, FileMode.Create);
				xmlSerializer.Serialize(stream, a_data);
				stream.Close();
				return true;
			}
			catch (Exception ex)
			{
				Debug.LogError(ex);
				return false;
			}
			finally
			{
			}
		}

		private void DeleteFile()
		{
			if (File.Exists(this.m_filePath))
			{
				File.Delete(this.m_filePath);
			}
		}
	}
}
