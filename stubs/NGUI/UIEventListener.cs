// Stand-in for the NGUI UI package: UIEventListener, the component that holds a game object's click
// and press handlers. NGUI's input sends the object the OnClick and OnPress(bool) messages; here a
// test does the same with SendMessage.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    private void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    private void OnPress(bool isPressed)
    {
        if (onPress != null) onPress(gameObject, isPressed);
    }

    /// <summary>The listener of the object, added if it has none. A destroyed object gets a
    /// listener of its own that no input reaches (the engine would not throw into a finalizer).</summary>
    public static UIEventListener Get(GameObject go)
    {
        if (go == null) return new UIEventListener();
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
