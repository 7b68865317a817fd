// Stand-in for the NGUI UI package: UIToggle, a checkbox. The game only finds it on an object, so it
// holds nothing.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
}
