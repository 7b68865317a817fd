using UnityEngine;

/// <summary>
/// Marks the 3D meshes of the prefight screen, referenced by the prefight state controller.
/// Nothing of it is driven from code.
/// </summary>
public class MenuMeshController : MonoBehaviour
{
}
