// Stand-in for the NGUI UI package: SpringPanel, which pulls a panel to a target position over the
// frames (faster with a higher strength) and then turns itself off.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    /// <summary>Starts (adding it if needed) the spring of the panel's object towards the position.</summary>
    internal static SpringPanel Begin(GameObject go, Vector3 position, float strength)
    {
        SpringPanel spring = go.GetComponent<SpringPanel>();
        if (spring == null) spring = go.AddComponent<SpringPanel>();
        spring.target = position;
        spring.strength = strength;
        spring.enabled = true;
        return spring;
    }

    private void Update()
    {
        UIPanel panel = GetComponent<UIPanel>();
        Vector3 now = transform.localPosition;
        float step = 1f - (float)System.Math.Exp(-strength * Time.unscaledDeltaTime);
        Vector3 next = (target - now).magnitude < 0.01f ? target : now + (target - now) * step;
        if (panel != null) panel.MoveBy(next - now);
        else transform.localPosition = next;
        if (next == target) enabled = false;
    }
}
