// GalneLin.BoardItems: imported by the grind and wrangler fight readers, which use nothing from
// it; declared here, empty, so that those using lines resolve.
namespace GalneLin.BoardItems { }
