// ZalreLia.ADS: imported by two lab controllers, which use nothing from it; declared here, empty,
// so that those using lines resolve.
namespace ZalreLia.ADS { }
