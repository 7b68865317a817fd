// Stand-in for the billing packages' namespaces (Unibill, Unibill.Impl, and OpenIAB's OnePF): the
// game imports them and uses nothing from them by namespace, so they are declared empty.
namespace Unibill { }
namespace Unibill.Impl { }
namespace OnePF { }
