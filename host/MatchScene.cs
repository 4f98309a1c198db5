// The scene table's match scenes: "Match" (SCGameControl and what it looks up) and "Autoplay" (the simulated match).
using UnityEngine;

public static partial class Scenes
{
    static void Match()
    {
        Debug.LogWarning("Scene Match holds nothing here yet");
    }

    static void Autoplay()
    {
        Root<SCAutoplayGameControl>();
    }
}
