// Stand-in for MyBox (inspector attributes and helpers): the game only imports its namespaces.
namespace MyBox
{
    internal static class Marker { }
}

namespace MyBox.Internal
{
    internal static class Marker { }
}
