// Stand-in for the NGUI UI package: UIButtonMessage, which sends functionName to the target object
// (its own object when none is set) when the button gets the message its trigger names.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;

    private void OnClick()
    {
        if (trigger == Trigger.OnClick) Send();
    }

    private void OnPress(bool isPressed)
    {
        if (trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send();
    }

    /// <summary>The message carries this button's game object.</summary>
    private void Send()
    {
        if (!enabled || string.IsNullOrEmpty(functionName)) return;
        GameObject receiver = target != null ? target : gameObject;
        receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
