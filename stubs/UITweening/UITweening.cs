// Stand-in for UITweening (UI tween components): the game only imports its namespace.
namespace UITweening
{
    internal static class Marker { }
}
