/*
 * Gacha text reader passing its file settings to TextReaderBase, with true appended.
 */
using GalneLin;
public class GachaReader : TextReaderBase
{
    public GachaReader(string a_filePath, string a_fileName, eFileExtension a_fileExt, GalneLin.eParserType a_parserType) 
		: base(a_filePath, a_fileName, a_fileExt, a_parserType, true)
    {

    }

    ~GachaReader()
    {

    }

}
