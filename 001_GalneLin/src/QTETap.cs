/*
 * Runs a tap-mashing quick-time event whose result starts at m_minValueOfQTE and rises with each
 * accepted tap while the tap sprite grows. Growth comes in stages from m_qteValues. When a stage's
 * tap budget is used up, the next tap goes to ChangeTapLimits, which loads the following stage's
 * per-tap damage and size step instead of scoring. Once every stage is loaded, ChangeTapLimits
 * ends the event only when the result has reached m_maxValueOfQTE. Update shows the result as a
 * percentage and marks the tap as lifted after m_minTimeInTaps of unscaled time passes without a
 * tap.
 */
using UnityEngine;

public class QTETap : QTEbase{

    float m_timer=0;
    public AnimationCurve m_curveOfFeasibility;
    public UISprite m_tapImage;
    public UILabel m_label;
    Vector2 m_currScale;

    public Vector2 m_minScale;
    public Vector2 m_maxScale;
    public float m_minTimeInTaps=0.1f;
    public float m_speedMultiplier=3;

    public float m_decSpeed = 0.1f;

    public bool m_isQTEStarted=false;
    private bool m_isTapLifted=false;
    float m_curveTimer = 0;
    float m_timeInc = 0;
    public QTETapData[] m_qteValues;

    int m_damageOnTap;
    float m_scaleIncVal;
    int m_tapCount;
    /// <summary>
    /// Starts at 0, so the first tap after a start or ResetQTE loads stage 0 rather than scoring.
    /// </summary>
    int m_maxTapCount;
    int m_tapValIndex = 0;

    protected override void Start()
    {
        base.Start();
        m_tapImage.SetDimensions((int)m_minScale.x, (int)m_minScale.y);
        m_timeInc = (1.0f / (m_maxScale.x - m_minScale.x)) * m_speedMultiplier;
        m_qteResult = m_minValueOfQTE;
    }
    protected override void Update()
    {
        base.Update();
        if (m_isQTEStarted)
        {
            if (m_timer < m_minTimeInTaps)
            {
                m_timer += Time.unscaledDeltaTime;
            }
            else
            {
                m_timer = 0;
                // Set once m_minTimeInTaps passes with no tap; IncrementScale clears it again
                // through ResetTapTimer.
                m_isTapLifted = true;
            }

            if (m_isTapLifted)
            {
                if (m_tapImage.localSize.x > m_minScale.x)
                {
                    DecrementScale();
                }
            }

            m_label.text = QTEResult.ToString() + "%";
        }
    }

    public override void StartQTE()
    {
        m_isQTEStarted = true;
        base.StartQTE();
    }

    public override void StopQTE()
    {
        m_isQTEStarted = false;
        base.StopQTE();
    }

    public override void PauseQTE()
    {
        m_isQTEStarted = false;
        base.PauseQTE();
    }

    public override void ResumeQTE()
    {
        m_isQTEStarted = true;
        base.ResumeQTE();
    }

    protected override void OnQTEDone()
    {
        m_isQTEStarted = false;
        base.OnQTEDone();
    }

    public override int QTEResult
    {
        get
        {
            return base.QTEResult;
        }

    }
    public override void ResetQTE()
    {
        m_isQTEStarted = false;
        m_curveTimer = 0;
        m_isTapLifted = false;
        m_tapImage.SetDimensions((int)m_minScale.x, (int)m_minScale.y);
        base.ResetQTE();
        m_qteResult = m_minValueOfQTE;
        m_tapValIndex = 0;
        // m_tapCount is left as it is. Zeroing m_maxTapCount routes the next tap to
        // ChangeTapLimits, which clears the count.
        m_maxTapCount = 0;
    }
    #region HandleTaps
    public void OnTap()
    {
        if(!m_isQTEStarted)
        {
            return;
        }
        if (m_tapCount < m_maxTapCount && m_qteResult <= m_maxValueOfQTE)
        {
            IncrementScale();           
        }
        else
        {
            ChangeTapLimits();
        }
    }
    void IncrementScale()
    {
        m_tapImage.SetDimensions((int)(m_tapImage.width + m_scaleIncVal), (int)(m_tapImage.height + m_scaleIncVal));
        m_tapCount++;
        ResetTapTimer();
        CalculateResult();
    }
    void DecrementScale()
    {
    }
    void ChangeTapLimits()
    {
        if (m_tapValIndex < m_qteValues.Length)
        {
            m_tapCount = 0;
            int prevDamage = 0;
            if (m_tapValIndex > 0)
            {
                prevDamage = m_qteValues[m_tapValIndex - 1].m_damageVal;
            }
            else
            {
                prevDamage = m_minValueOfQTE;
            }
            m_maxTapCount = m_qteValues[m_tapValIndex].m_tapVal;
            // This is integer division. With a previous value of 0, m_damageVal 25 and m_tapVal 4,
            // each tap adds 6 and the leftover 1 is dropped. m_tapVal must be non-zero, or this
            // throws DivideByZeroException.
            m_damageOnTap = (int)(m_qteValues[m_tapValIndex].m_damageVal - prevDamage) / m_qteValues[m_tapValIndex].m_tapVal;
            // Spreads this stage's share of the size range over its taps. With min 0, max 100, a
            // stage damage of 40 over 4 taps and a sprite width from 100 to 300, each tap adds
            // 40/100*200/4 = 20 pixels.
            m_scaleIncVal = (float)(m_qteValues[m_tapValIndex].m_damageVal - prevDamage) / (float)(m_maxValueOfQTE - m_minValueOfQTE) * (m_maxScale.x - m_minScale.x) / m_qteValues[m_tapValIndex].m_tapVal;

            m_tapValIndex++;
        }
        else
        {
            // When the stages are used up and the result is still below the maximum, the tap
            // budget restarts and taps keep using the last stage's damage and size step.
            if (m_qteResult < m_maxValueOfQTE)
            { 
                m_tapCount = 0;
                return;
            }
            else if(m_qteResult>m_maxValueOfQTE)
            {
                m_qteResult = m_maxValueOfQTE;
                m_label.text = QTEResult.ToString() + "%";
            }
            OnQTEDone();
        }

    }
    void CalculateResult()
    {
        // Clamps at the maximum: with max 100 and 10 per tap, 85 becomes 95, but 90 jumps to 100.
        if(m_qteResult<(m_maxValueOfQTE- m_damageOnTap))
        {
            m_qteResult+=m_damageOnTap;
        }
        else
        {
            m_qteResult = m_maxValueOfQTE;
        }

    }
    void ResetTapTimer()
    {
        m_isTapLifted = false;
        m_timer = 0.0f;
    }
    #endregion
}

/// <summary>
/// One stage of the tap event. m_damageVal is the result this stage should reach, measured from the
/// previous stage's m_damageVal (or from m_minValueOfQTE for the first stage). m_tapVal is how many
/// taps the stage takes.
/// </summary>
[System.Serializable]
public class QTETapData
{
    public int m_damageVal;
    public int m_tapVal;
}
