/*
 * Fills the public tuning fields of each kind of QTE component from an XML resource, with one
 * ReadFor method per component type. Every path is built as m_root + key + field, so key "Q1" with
 * m_maxVal reads "root/Q1/MaxValue". GetTypeForKey returns the text of a key's type node for the
 * caller to act on. Each ReadFor method sets Key first and then parses fields in order, so a parse
 * exception partway through leaves the earlier fields already changed.
 */
using GalneLin;
using System;
using System.Globalization;

/// <summary>
/// Reads each QTE's tuning from nodes named root/&lt;key&gt;/&lt;field&gt;. int.Parse and
/// float.Parse throw on missing or malformed text; decimals are read with a point, whatever the
/// device's culture.
/// </summary>
public class QteXmlParser : XMLReaderBase {

    const string m_root = "root/";
    const string m_type = "/type";
    const string m_maxVal = "/MaxValue";
    const string m_minVal = "/MinValue";
    const string m_timeToLive = "/TimeToLive";
    const string m_possibleResults = "/PossibleResults";
    const string m_tokenTimerSpeed = "/TimePerToken";
    const string m_minTapLineancy = "/MinTapLineancy";
    const string m_incSpeed = "/IncSpeed";
    const string m_decSpeed = "/DecSpeed";
    const string m_freezeTime = "/FreezeTime";
    /// <summary>
    /// The base constructor always receives false as its last argument, whatever a_isFileEncrypted
    /// holds.
    /// </summary>
    public QteXmlParser(string a_path, eParserType a_resourceType, bool a_shouldCheckResources, bool a_isFileEncrypted = false)
        : base(a_path, a_resourceType, a_shouldCheckResources, false)
    {
    }

    ~QteXmlParser()
    {

    }

    public string  GetTypeForKey(string _key)
    {
        return GetDataForNode(m_root + _key + m_type);
    }
    public void ReadForSP3(string _qteKey, QTEClosestTap _qte)
    {
        _qte.Key = _qteKey;
        _qte.m_maxValueOfQTE =int.Parse( this.GetDataForNode(m_root + _qteKey + m_maxVal));
        _qte.m_minValueOfQTE = int.Parse(this.GetDataForNode(m_root + _qteKey + m_minVal));
        _qte.m_maxQTETime = float.Parse(this.GetDataForNode(m_root + _qteKey + m_timeToLive), CultureInfo.InvariantCulture);

    }

    public void ReadForQTEProjectile(string _qteKey, QTESingleSwipe _qte)
    {
        _qte.Key = _qteKey;
        _qte.m_maxValueOfQTE = int.Parse(this.GetDataForNode(m_root + _qteKey + m_maxVal));
        _qte.m_minValueOfQTE = int.Parse(this.GetDataForNode(m_root + _qteKey + m_minVal));
        _qte.m_maxQTETime = float.Parse(this.GetDataForNode(m_root + _qteKey + m_timeToLive), CultureInfo.InvariantCulture);
    }

    public void ReadForQTERIP(string _qteKey, QTESwipe _qte)
    {
        _qte.Key = _qteKey;
        _qte.m_maxValueOfQTE = int.Parse(this.GetDataForNode(m_root + _qteKey + m_maxVal));
        _qte.m_minValueOfQTE = int.Parse(this.GetDataForNode(m_root + _qteKey + m_minVal));
        _qte.m_maxQTETime = float.Parse(this.GetDataForNode(m_root + _qteKey + m_timeToLive), CultureInfo.InvariantCulture);
    }
    //SP2
    public void ReadForSP2(string _qteKey,QTEToken _qte)
    {
        _qte.Key = _qteKey;
        _qte.m_maxValueOfQTE = int.Parse(this.GetDataForNode(m_root + _qteKey + m_maxVal));
        _qte.m_minValueOfQTE = int.Parse(this.GetDataForNode(m_root + _qteKey + m_minVal));
        _qte.m_maxQTETime = float.Parse(this.GetDataForNode(m_root + _qteKey + m_timeToLive), CultureInfo.InvariantCulture);
        _qte.m_tokenSpeed = float.Parse(this.GetDataForNode(m_root + _qteKey + m_tokenTimerSpeed), CultureInfo.InvariantCulture);
        // FreezeTime is read from its own node.
        _qte.m_freezeTime = float.Parse(this.GetDataForNode(m_root + _qteKey + m_freezeTime), CultureInfo.InvariantCulture);
        // int.Parse allows spaces around each number, so "50, 60" works. Values are written into
        // the existing PossibleValues array: more entries than its length throw
        // IndexOutOfRangeException, and fewer leave the later old values in place. The slots show
        // the new values only after ArrangeTokens runs again, in QTEToken's Start or ResetQTE.
        string[] _results=GetDataForNode(m_root + _qteKey + m_possibleResults).Split(',');
        for(int i=0;i<_results.Length;i++)
        {
            _qte.PossibleValues[i] = int.Parse(_results[i]);
            
        }
    }

    //SP1
    //Tap
    public void ReadForSP1(string _qteKey, QTETap _qte)
    {
        _qte.Key = _qteKey;
        _qte.m_maxValueOfQTE = int.Parse(this.GetDataForNode(m_root + _qteKey + m_maxVal));
        _qte.m_minValueOfQTE = int.Parse(this.GetDataForNode(m_root + _qteKey + m_minVal));
        _qte.m_maxQTETime = float.Parse(this.GetDataForNode(m_root + _qteKey + m_timeToLive), CultureInfo.InvariantCulture);
        // m_speedMultiplier is read once in QTETap.Start to compute m_timeInc, so a value set
        // after Start does not change m_timeInc.
        _qte.m_minTimeInTaps = float.Parse(this.GetDataForNode(m_root + _qteKey + m_minTapLineancy), CultureInfo.InvariantCulture);
        _qte.m_speedMultiplier = float.Parse(this.GetDataForNode(m_root + _qteKey + m_incSpeed), CultureInfo.InvariantCulture);
        _qte.m_decSpeed = float.Parse(this.GetDataForNode(m_root + _qteKey + m_decSpeed), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Reads only the key and the lifetime; this QTE's value range is not set here.
    /// </summary>
    public void ReadForDoubleTapQTE(string _qteKey,QTEDoubleTap _qte)
    {
        _qte.Key = _qteKey;
        _qte.m_maxQTETime = float.Parse(this.GetDataForNode(m_root + _qteKey + m_timeToLive), CultureInfo.InvariantCulture);
    }
}
