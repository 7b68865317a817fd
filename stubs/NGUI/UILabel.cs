// Stand-in for the NGUI UI package: UILabel, a text widget that holds its text, font size and alignment.
public class UILabel : UIWidget
{
    [UnityEngine.SerializeField] private string m_text = "";
    [UnityEngine.SerializeField] private int m_fontSize = 16;
    [UnityEngine.SerializeField] private NGUIText.Alignment m_alignment = NGUIText.Alignment.Automatic;

    public string text { get { return m_text; } set { m_text = value ?? ""; } }
    public int fontSize { get { return m_fontSize; } set { m_fontSize = value; } }
    public NGUIText.Alignment alignment { get { return m_alignment; } set { m_alignment = value; } }
}
