/*
 * Runs a quick-time event in which a marker hops around a ring of Token slots, each labelled with
 * one of m_possibleValues. The result is the value of the slot that is lit when the marker stops.
 * ArrangeTokens shuffles the values until no two values of 100 or more sit side by side,
 * wrap-around included, then places and labels the slots. Update moves the marker toward the next
 * slot over m_tokenSpeed seconds of unscaled time, lights the slot on arrival through PassToken,
 * and pauses there for m_freezeTime. StopQTE halts on whichever slot is lit. OnQTEDone called
 * while the marker is moving instead lets it run on to the lowest-valued slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QTEToken : QTEbase {
    public bool m_isPassisngTokens=false;
    bool m_isForceStopEnabled = false;
    bool m_isFreezeOnToken;
    int m_index;
    int m_maxIndex;

    float m_timer = 0.0f;
    public float m_tokenSpeed=2.0f;
    public List<Token> m_tokenList;
    EllipticalPathCS m_ellipse;
    public int m_size=5;
    public GameObject m_token;
    public float m_freezeTime = 0.01f;

    /// <summary>
    /// Must have no more entries than m_tokenList, since ArrangeTokens indexes the list by each
    /// value's position.
    /// </summary>
    int[] m_possibleValues = new int[8]{
        50,60,70,80,90,100,125,150
    };

    public int[] PossibleValues
    {
        get
        {
            return m_possibleValues;
        }
        set
        {
            m_possibleValues = value;
        }
    }

    void Reset()
    {
        m_tokenList = new List<Token>();
        ArrangeTokens();
    }

    public override int QTEResult
    {
        get
        {
            // Reads 0 while the marker is still moving, then the value of the first slot whose
            // label is active.
            if(m_isPassisngTokens)
            {
                return 0;
            }
            foreach (Token t in m_tokenList)
            {
                if (t.DoesHaveToken())
                {
                    return t.GetTokenValueInInt();
                }
            }

            return 0;
        }
    }

    protected override void Start()
    {
        base.Start();
        // ArrangeTokens does nothing until m_ellipse exists, so token layout waits for Start.
        m_ellipse = new EllipticalPathCS();
        m_ellipse.PointsToCreate = m_possibleValues.Length;
        m_ellipse.radiusA = 100;
        m_ellipse.radiusB = 150;
        ArrangeTokens();
    }

    public override void StartQTE()
    {
        base.StartQTE();
        m_isPassisngTokens = true;
        m_token.transform.localPosition = m_tokenList[0].transform.localPosition;
        PassToken();
    }

    public override void PauseQTE()
    {
        m_isPassisngTokens = false;
        base.PauseQTE();
    }

    public override void ResumeQTE()
    {
        m_isPassisngTokens = true;
        base.ResumeQTE();
    }

    public override void StopQTE()
    {
        base.StopQTE();
        m_isPassisngTokens = false;
        OnQTEDone();
    }

    protected override void OnQTEDone()
    {
        // When called while the marker is still moving, the event does not finish here.
        // QTEEndedOnTimer picks a stopping slot, and PassToken later calls StopQTE, which clears
        // the flag and reaches base.OnQTEDone.
        if (m_isPassisngTokens)
        {
            QTEEndedOnTimer();
        }
        else
        {
            base.OnQTEDone();
        }
    }

    protected override void Update()
    {
        if(m_isPassisngTokens)
        {
            if(!m_isFreezeOnToken)
            {
                if (m_timer < 1.0f)
                {
                    // Dividing by m_tokenSpeed makes each hop last m_tokenSpeed seconds. With 2,
                    // m_timer climbs from 0 to 1 over 2 seconds, unaffected by Time.timeScale.
                    m_timer += Time.unscaledDeltaTime/ m_tokenSpeed;
                }
                else
                {
                    // On arrival, the freeze branch below starts in this same frame.
                    m_isFreezeOnToken = true;
                    m_timer = 0.0f;
                    PassToken();
                }
            }
           
            if(!m_isFreezeOnToken)
            {
                InterpolateToken();
            }
            else
            {
                if (m_timer < m_freezeTime)
                {
                    m_timer += Time.unscaledDeltaTime;
                }
                else
                {
                    TakeTokenAway();
                    m_isFreezeOnToken = false;
                    m_timer = 0;
                }
            }

        }

        base.Update();
    }

    public override void ResetQTE()
    {
        m_isPassisngTokens = false;
        m_isFreezeOnToken = false;
        m_timer = 0.0f;
        ArrangeTokens();
        base.ResetQTE();
    }

    void QTEEndedOnTimer()
    {
        // Because it starts at 150 and uses a strict comparison, a slot worth 150 or more is never
        // chosen, ties keep the earlier slot, and index 0 is used if nothing is lower. With the
        // default values it picks the slot holding 50.
        int lowestDamage = 150;
        int indexOfLow = 0;
        for (int i=0;i<m_tokenList.Count;i++)
        {
            if (m_tokenList[i].GetTokenValueInInt() < lowestDamage)
            {
                lowestDamage = m_tokenList[i].GetTokenValueInInt();
                indexOfLow = i;
            }
        }
        m_isForceStopEnabled = true;
        m_maxIndex = indexOfLow;
    }

    void ArrangeTokens()
    {
        if (m_tokenList == null || m_ellipse==null)
        {
            return;
        }
        // Loops until an arrangement passes. If more than half the values are 100 or more, no
        // arrangement can pass and this never returns.
        while(!IsArrayAcceptable())
        {
                Shuffle(m_possibleValues);
        }
        for (int i = 0; i < m_possibleValues.Length; i++)
        {
           
            // Slot i sits at step i + 1, so slot 0 is one step clockwise from the top, at 45
            // degrees with 8 values.
            m_tokenList[i].transform.localPosition = Circle(i + 1);
            m_tokenList[i].Init(this);
            m_tokenList[i].SetTokenValue(m_possibleValues[i]);
        }
        m_maxIndex = m_tokenList.Count - 1;
    }
    void PassToken()
    {
        if (!m_isPassisngTokens)
        {
            return;
        }
        m_tokenList[m_index].TakeToken();
        m_index++;
        if (m_index > m_tokenList.Count - 1)
        {
            m_index = 0;
        }
        // Checked after the wrap so a forced stop lands on m_maxIndex, where the marker is then
        // given.
        if (m_index == m_maxIndex && m_isForceStopEnabled)
        {
            m_isForceStopEnabled = false;
            StopQTE();
        }
        
        m_tokenList[m_index].GiveToken();
    }

    void TakeTokenAway()
    {

    }

    Vector3 Circle(int _value)
    {
        // Angle 0 points up and angles grow clockwise, since x uses sine and y uses cosine. With 8
        // values, _value 2 gives 90 degrees, m_size units to the right.
        float angle = _value * (360f / m_possibleValues.Length);

        Vector3 pos;
        pos.x = transform.position.x + m_size * Mathf.Sin(angle * Mathf.Deg2Rad);
        pos.y = transform.position.y + m_size * Mathf.Cos(angle * Mathf.Deg2Rad);
        pos.z = transform.position.z;

        return pos;
    }
    /// <summary>
    /// In-place Fisher–Yates shuffle, using a new System.Random on each call.
    /// </summary>
    public void Shuffle(int[] _arr)
    {
        System.Random rng = new System.Random();

        int n = _arr.Length;
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            int value = _arr[k];
            _arr[k] = _arr[n];
            _arr[n] = value;
        }
    }

    bool IsArrayAcceptable()
    {
        // Index 0 is compared with the last entry, so the ring's wrap-around pair is checked too;
        // for example, 125 first and 100 last fails.
        for (int i = 0; i < m_possibleValues.Length; i++)
        {
            if (i > 0)
            {
                if (m_possibleValues[i] >= 100 && m_possibleValues[i-1] >= 100)
                {
                    return false;
                }

            }
            else
            {
                if (m_possibleValues[m_possibleValues.Length-1] >= 100 && m_possibleValues[0] >= 100)
                {
                    return false;
                }
            }
        }

        return true;
    }

    void InterpolateToken()
    {
        if (m_index != m_tokenList.Count - 1)
        {
            // Vector3.Slerp swings between the two positions around the origin instead of along a
            // straight line; from the last slot the marker heads back to slot 0.
            m_token.transform.localPosition = Vector3.Slerp(m_tokenList[m_index].transform.localPosition, m_tokenList[m_index + 1].transform.localPosition, m_timer);
        }
        else
        {
            m_token.transform.localPosition = Vector3.Slerp(m_tokenList[m_index].transform.localPosition, m_tokenList[0].transform.localPosition, m_timer);
        }

    }

}

/// <summary>
/// Point generator for an ellipse around center. GetPosOnEllipse(i) returns the point at angle i *
/// 360 / PointsToCreate, with radiusA on x and radiusB on y. With Start's values and 8 points, i =
/// 2 gives 90 degrees, which is center plus (0, 150, 0).
/// </summary>
[System.Serializable]
public class EllipticalPathCS
{
    public Vector3 center = new Vector3(0, 1, 0);
    public float radiusA = 5;
    public float radiusB = 10;
    public int m_pointsToCreate;
    private float angle;
    public int PointsToCreate
    {
        get
        {
            return m_pointsToCreate;
        }
        set
        {
            m_pointsToCreate = value;
        }
    }

    public Vector3 GetPosOnEllipse(int _value)
    {
        angle = _value * (360f / PointsToCreate);
        float x = radiusA * Mathf.Cos(angle * Mathf.Deg2Rad);
        float y = radiusB * Mathf.Sin(angle * Mathf.Deg2Rad);
        return center + new Vector3(x, y, 0);
    }
}
