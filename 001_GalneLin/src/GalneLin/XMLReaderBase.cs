using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;

namespace GalneLin
{
    [System.Serializable]
    public abstract class XMLReaderBase
    {
        protected string m_directoryPath;
        protected bool m_multipleFiles;
        protected eParserType m_resourceType;
        protected bool m_shouldCheckLocal;
        protected bool m_isFileEncrypted;
        [SerializeField]    public XmlDocument[] m_Xml;
        [SerializeField]    public FileInfo[] m_fInfo;
        [SerializeField]    public TextAsset[] m_textAsset;
        protected int m_currentIndex;
        protected int m_arrayLength;
        private NodeClass m_nodeClassObject = new NodeClass();

        public XMLReaderBase(string a_filePath, eParserType a_resourceType, bool a_shouldCheckResources, bool a_isFileEncrypted = false)
        {
            m_multipleFiles = false;
            m_currentIndex = -1;
            m_Xml = new XmlDocument[1];
            LoadXmlDocument(a_filePath, a_resourceType,a_shouldCheckResources, a_isFileEncrypted);
        }
        public XMLReaderBase(string a_directoryPath, bool a_multipleFiles, eParserType a_resourceType, bool a_shouldCheckResources, bool a_isFileEncrypted = false)
        {
            m_directoryPath = a_directoryPath;
            m_multipleFiles = a_multipleFiles;
            m_resourceType = a_resourceType;
            m_shouldCheckLocal = a_shouldCheckResources;
            m_isFileEncrypted = a_isFileEncrypted;

            if (a_resourceType == eParserType.CACHED_DATA)
            {
                string persistentPath = (Application.persistentDataPath+"/");
                string completeDirectoryPath = persistentPath + a_directoryPath;
                if (Directory.Exists(completeDirectoryPath))
                {
                    string[] filepaths = Directory.GetFiles(completeDirectoryPath);
                    if (filepaths.Length > 0)
                    {
                        m_currentIndex = -1;
                        m_arrayLength = filepaths.Length;
                        m_fInfo = new FileInfo[m_arrayLength];
                        m_Xml = new XmlDocument[m_arrayLength];
                    }
                    else
                    {
                        m_fInfo = null;
                        return;
                    }

                    for (int i = 0; i < (filepaths.Length); i++)
                    {
                        m_fInfo[i] = new FileInfo(filepaths[i].Replace("\\", "/"));
                    }
                }
                else
                {
                    if (a_shouldCheckResources)
                    {
                        a_resourceType = eParserType.RESOURCE;
                        m_resourceType = eParserType.RESOURCE;
                    }
                }
            }
            
            if (a_resourceType == eParserType.RESOURCE)
            {
                m_textAsset = Resources.LoadAll<TextAsset>(a_directoryPath);
                if (m_textAsset != null)
                {
                    if (m_textAsset.Length > 0)
                    {
                        m_currentIndex = -1;
                        m_arrayLength = m_textAsset.Length;
                        m_Xml = new XmlDocument[m_arrayLength];
                    }
                    else
                    {
                        m_textAsset = null;
                    }
                }
            }
            if (a_resourceType == eParserType.GAME_VAR_DATA)
            {
                Debug.Log("Loading via Game Variables");
              m_currentIndex = -1;
              m_arrayLength = 1;
              m_Xml = new XmlDocument[1];
              LoadXmlDocument(a_directoryPath, a_resourceType, a_shouldCheckResources, a_isFileEncrypted);
            }

        }

        protected void LoadXmlDocument(string a_path, eParserType a_resourceType, bool a_shouldCheckResources,  bool a_isFileEncrypted = false)
        {
            m_currentIndex++;
            if (a_resourceType == eParserType.CACHED_DATA)
            {
                string persistentPath = (Application.persistentDataPath+"/");
                FileInfo fInfo;
                if (m_fInfo == null)
                {
                    fInfo = new FileInfo(persistentPath + a_path + ".xml");
                }
                else
                {
                    fInfo = m_fInfo[m_currentIndex];
                }
                if (fInfo.Exists)
                {
                        m_Xml[m_currentIndex] = new XmlDocument();
                        m_Xml[m_currentIndex].XmlResolver = null;
                        if (a_isFileEncrypted)
                        {
                        m_Xml[m_currentIndex].Load(new MemoryStream(System.Text.Encoding.ASCII.GetBytes("FilePath")));
                        Debug.Log( "Encrypted File Loaded");
                        }
                        else
                        {
                        m_Xml[m_currentIndex].Load(new MemoryStream(System.Text.Encoding.ASCII.GetBytes(File.ReadAllText(fInfo.FullName))));

                        }
                        using (StreamReader sr = fInfo.OpenText())
                        {
                            m_Xml[m_currentIndex] = new XmlDocument();
                            m_Xml[m_currentIndex].XmlResolver = null;
                            m_Xml[m_currentIndex].Load(sr);
                        }
                }
                else
                {
                    if (a_shouldCheckResources)
                    {
                        a_resourceType = eParserType.RESOURCE;
                        m_resourceType = eParserType.RESOURCE;
                    }
                }
            }

            if (a_resourceType == eParserType.RESOURCE)
            {
                TextAsset tasset;
                if (m_textAsset == null)
                {
                    tasset = Resources.Load(a_path) as TextAsset;
                }
                else
                {
                    tasset = m_textAsset[m_currentIndex];
                }
                m_Xml[m_currentIndex] = new XmlDocument();
                m_Xml[m_currentIndex].XmlResolver = null;
                m_Xml[m_currentIndex].Load(new MemoryStream(tasset.bytes));
                Resources.UnloadAsset(tasset);
                Resources.UnloadUnusedAssets();
            }
            if (a_resourceType == eParserType.ABSOLUTE)
            {
                FileInfo fInfo = new FileInfo(a_path + ".xml");
                if (fInfo.Exists)
                {
                        m_Xml[m_currentIndex] = new XmlDocument();
                        m_Xml[m_currentIndex].XmlResolver = null;
                        m_Xml[m_currentIndex].Load(new MemoryStream(System.Text.Encoding.ASCII.GetBytes(File.ReadAllText(a_path + ".xml"))));
                }
            }
            if (a_resourceType == eParserType.GAME_VAR_DATA)
            {
                string fileData = ZalreLia.PluginsManager.GetFileData(a_path + ".xml");
                m_Xml[m_currentIndex] = new XmlDocument();
                m_Xml[m_currentIndex].XmlResolver = null;
                m_Xml[m_currentIndex].LoadXml(fileData);
            }
        }
        public string GetDataForNode(string a_path)
        {
            try
            {
                string retValue = m_Xml[m_currentIndex].SelectSingleNode(a_path).InnerText.Trim();
                if (retValue != null)
                {
                    return retValue;
                }
                return string.Empty;
            }
            catch
            {
                Debug.LogError(a_path);
                return string.Empty;
            }
        }
        public List<string> GetAllChildrenNodeNamesList(string a_path)
        {
            List<string> retValue = new List<string>();

            XmlNodeList tempXmlNodeList = m_Xml[m_currentIndex].SelectNodes(a_path);

            for (int i = 0; i < tempXmlNodeList.Count; i++)
            {
                foreach (XmlNode node in tempXmlNodeList[i].ChildNodes)
                {
                    retValue.Add(node.Name);
                }
            }
            return retValue;
        }
        public List<string> GetAllChildrenNodeDataList(string a_path)
        {
            List<string> retValue = new List<string>();
            XmlNodeList tempXmlNodeList = m_Xml[m_currentIndex].SelectNodes(a_path);

            for (int i = 0; i < tempXmlNodeList.Count; i++)
            {
                foreach (XmlNode node in tempXmlNodeList[i].ChildNodes)
                {
                    retValue.Add(node.InnerText);
                }
            }
            return retValue;
        }

        public XmlNodeList GetAllChildrenXmlNodes(string a_path)
        {
            XmlNodeList retValue = m_Xml[m_currentIndex].SelectNodes(a_path) ;

            return retValue;
        }

        public XmlNodeList GetElementsByTagName(string a_tag)
        {
            return m_Xml[m_currentIndex].GetElementsByTagName(a_tag);
        }

        public void ReadXML()
        {
            XmlNode docElem = m_Xml[m_currentIndex].DocumentElement;
            m_nodeClassObject.m_rootObject = IterateAndAddChildNodes(docElem);
        }

        public void ReadXMLFeeder()
        {
#if TOOL_EDITOR
            XmlNode docElem = m_Xml[m_currentIndex].DocumentElement;
            IterateAndAddChildNodes(docElem);
            StoreFeederValues(docElem);
#endif
        }

        public NodeObject IterateAndAddChildNodes(System.Xml.XmlNode _node)
        {
            if (_node == null)
            {
                return null;
            }

            NodeObject nodeObj = new NodeObject();

            if (_node.NodeType == XmlNodeType.Element)
            {
                nodeObj.Key = _node.Name;
                if (_node.ChildNodes.Count == 1 && _node.ChildNodes[0].Name == "#text")
                {
                    nodeObj.SetValue(m_nodeClassObject.GetTypeForKey(nodeObj.Key), _node.ChildNodes[0].Value);

                    return nodeObj;
                }
            }

            if (_node.HasChildNodes)
            {
                for (int i = 0; i < _node.ChildNodes.Count; i++)
                {
                    nodeObj.m_childNodes.Add(IterateAndAddChildNodes(_node.ChildNodes[i]));
                }
            }

            return nodeObj;
        }

        public void StoreFeederValues(XmlNode _node)
        {
            if (_node == null)
            {
                return;
            }

            if (_node.NodeType == XmlNodeType.Element)
            {
                if (_node.Attributes.Count > 0 && _node.Attributes["type"] != null)
                {
                    m_nodeClassObject.StoreKeyAndType(_node.Name, Utility.ParseEnum<NodeClass.eType>(NodeClass.eType.TYPE_STRING, _node.Attributes["type"].Value));
                }
                else
                {
                    m_nodeClassObject.StoreKeyAndType(_node.Name, NodeClass.eType.NONE);
                }
            }

            if (_node.HasChildNodes)
            {
                for (int i = 0; i < _node.ChildNodes.Count; i++)
                {
                    StoreFeederValues(_node.ChildNodes[i]);
                }
            }
        }
    }
}
