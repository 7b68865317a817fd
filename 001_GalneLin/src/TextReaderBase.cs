/*
 * Loads a text file into FileData once, at construction, from one of three sources chosen by the
 * parser type; subclasses then read FileData.
 */
using GameData;
using ZalreLia;
using System;
using System.IO;
using UnityEngine;

[Serializable]
public abstract class TextReaderBase
{
	private TextAsset m_rawData;

	private string m_fileData;

	public string FileData
	{
		get
		{
			return this.m_fileData;
		}
	}

	public TextReaderBase(string a_filePath, string a_fileName, eFileExtension a_fileExt, GalneLin.eParserType a_parserType, bool a_shouldCheckResource = true)
	{
		this.Initialize(a_filePath, a_fileName, a_fileExt, a_parserType, a_shouldCheckResource);
	}

	private void Initialize(string a_filePath, string a_fileName, eFileExtension a_fileExt, GalneLin.eParserType a_parserType, bool a_shouldCheckResource = true)
	{
		this.m_fileData = string.Empty;
		if (a_parserType == GalneLin.eParserType.CACHED_DATA)
		{
			// No separator is added between folder and file name, so a_filePath needs its own
			// trailing slash: Config/ and levels with an extension member named txt give
			// persistentDataPath/Config/levels.txt.
			string path = Application.persistentDataPath + "/" + a_filePath + a_fileName + "." + a_fileExt.ToString();
			FileInfo fileInfo = new FileInfo(path);
			if (fileInfo.Exists)
			{
				using (StreamReader streamReader = fileInfo.OpenText())
				{
					this.m_fileData = streamReader.ReadToEnd();
				}
			}
			// A missing or empty cached file falls back to the resource copy; if
			// a_shouldCheckResource is false, FileData stays empty.
			if (this.m_fileData == string.Empty && a_shouldCheckResource)
			{
				a_parserType = GalneLin.eParserType.RESOURCE;
			}
		}
		if (a_parserType == GalneLin.eParserType.RESOURCE)
		{
			// Resources paths take no extension, so the extension argument is not used here; the
			// text is copied before the asset is unloaded.
			this.m_rawData = (Resources.Load(a_filePath + a_fileName, typeof(TextAsset)) as TextAsset);
			if (this.m_rawData == null)
			{
				Debug.LogError("Parsing Error while Loading Resource: " + a_filePath + a_fileName + " file is not loaded");
			}
			else
			{
				this.m_fileData = this.m_rawData.text;
				Resources.UnloadAsset(this.m_rawData);
			}
			Resources.UnloadUnusedAssets();
		}
		if (a_parserType == GalneLin.eParserType.GAME_VAR_DATA)
		{
			string filePath = a_filePath + a_fileName + "." + a_fileExt.ToString();
			this.m_fileData = PluginsManager.GetFileData(filePath);
		}
	}
}
