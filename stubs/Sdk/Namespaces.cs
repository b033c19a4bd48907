// Stand-in for the Stans Assets plugins and Bayat Save Game Pro: the game only names their namespaces in usings.
namespace StansAssets.Plugins { internal static class Marker { } }

namespace StansAssets.Plugins.Android { internal static class Marker { } }

namespace BayatGames.SaveGamePro { internal static class Marker { } }
