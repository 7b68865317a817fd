// Stand-in for the NGUI UI package: UIButtonScale, which only scales a button while it is hovered or
// pressed; nothing is shown here, so it does nothing but be enabled or not.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
