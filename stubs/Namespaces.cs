// Stand-ins for third-party namespaces that the game's files import and use nothing from
// (Raccoon, SmartMath, UBER, SimpleLogger, SimpleJSON, TLPLib), declared empty; and the
// UnityExtension package's Modular attribute, an inspector marker.
namespace Raccoon { }
namespace SmartMath { }
namespace UBER { }
namespace SimpleLogger { }
namespace SimpleJSON { }
namespace com.tinylabproductions.TLPLib.Data { }

namespace UnityExtension
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class ModularAttribute : System.Attribute
    {
        public ModularAttribute(string moduleName, bool isRequired) { }
    }
}
