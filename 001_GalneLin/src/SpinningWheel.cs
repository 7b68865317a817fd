using UnityEngine;

/// <summary>
/// The wheel of the daily bonus screen, instantiated under its spin root. Nothing of it is driven
/// from code.
/// </summary>
public class SpinningWheel : MonoBehaviour
{
}
