// Stand-in for the NGUI UI package: UIProgressBar, a bar that holds its value from 0 to 1.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] private float m_value = 1f;

    public float value { get { return m_value; } set { m_value = Mathf.Clamp01(value); } }
}
