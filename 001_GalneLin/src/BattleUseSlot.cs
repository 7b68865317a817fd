/*
 * Wraps the UISprite on the same GameObject so callers can set one meter slot's fill amount and
 * tint.
 */
using UnityEngine;

public class BattleUseSlot : MonoBehaviour
{
    public float FillSlot
    {
        set
        {
            this.gameObject.GetComponent<UISprite>().fillAmount = value;
        }
	}
    public Color32 SetColor
    {
        set
        {
            this.gameObject.GetComponent<UISprite>().color = value;
        }
	}
}
