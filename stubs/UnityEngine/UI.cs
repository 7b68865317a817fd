// Stand-in for the Unity engine's UI namespace (UnityEngine.UI): two files import it and use
// nothing from it (the game's UI is NGUI), so it is declared empty.
namespace UnityEngine.UI
{
}
