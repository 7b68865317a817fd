// The game's own namespaces that its files import and use nothing from; declared here, empty, so
// that those using lines resolve.
namespace GameData { }
namespace GameEnums { }
namespace GUtility { }
namespace RG.Common { }
namespace RGUnity { }
namespace RGSocial { }
namespace RGFacebook { }
namespace eFacebook { }
namespace Custom.Game { }
namespace PowerUpEffects { }
namespace StateMachine { }
namespace UI.Store { }
