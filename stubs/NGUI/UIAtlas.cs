// Stand-in for the NGUI UI package: UIAtlas, the sprite sheet a UISprite names its sprite in. Nothing
// is drawn, so it holds nothing.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
