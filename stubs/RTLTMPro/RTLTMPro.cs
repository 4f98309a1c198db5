// Stand-in for RTLTMPro (right-to-left TextMeshPro): the game only imports its namespace.
namespace RTLTMPro
{
    internal static class Marker { }
}
