/*
 * One slot in QTEToken's ring. It stores a whole-number value shown as "N%", and it counts as
 * holding the marker while its value label is active. GiveToken and TakeToken toggle that label,
 * and GrabTaken stops the owning QTE only while this slot holds the marker.
 */
using UnityEngine;

public class Token : MonoBehaviour {
    public UISprite m_mainSprite;
    public UISprite m_overlaySprite;
    public UILabel m_tokenValue;
    int m_tokenValueInt;
    QTEbase m_qtebase;


    void Start () {
	}

	void Update () {
	}

    public void Init(QTEbase _qte)
    {
        // Only the first owner is kept; later Init calls just hide the overlay and the label.
        if (m_qtebase == null)
        {
            m_qtebase = _qte;
        }
        m_overlaySprite.gameObject.SetActive(false);
        m_tokenValue.gameObject.SetActive(false);
    }
    public void GiveToken()
    {
        m_tokenValue.gameObject.SetActive(true);
    }

    public void TakeToken()
    {
        m_tokenValue.gameObject.SetActive(false);
    }

    public string GetTokenValue()
    {
        return m_tokenValueInt.ToString();
    }

    public void SetTokenValue(int _value)
    {
        m_tokenValueInt = _value;
        m_tokenValue.text = _value.ToString() + "%";
    }
    public int GetTokenValueInInt()
    {
        return m_tokenValueInt;
    }
    public bool DoesHaveToken()
    {
        // activeInHierarchy is false if any parent is inactive, so a hidden ring reports no
        // holder.
        return m_tokenValue.gameObject.activeInHierarchy;
    }

    public void GrabTaken()
    {
        if (DoesHaveToken())
        {
            m_qtebase.StopQTE();
        }
    }
}
