/*
 * Static version string and numeric Android build code.
 */
using UnityEngine;

public class SCVersion
{
    public static string version = "0.0.1.624";
    public static int androidCode = 624;


}
