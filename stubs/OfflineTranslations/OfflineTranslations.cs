// Stand-in for OfflineTranslations (translation tables and autocomplete): the game only imports its namespaces.
namespace OfflineTranslations
{
    internal static class Marker { }
}

namespace OfflineTranslations.Autocomplete
{
    internal static class Marker { }
}
