using UnityEngine;

/// <summary>
/// A list of menu buttons that drops down from the top bar; MenuTopBar opens and closes it
/// </summary>
public class MenuDropDownList : MonoBehaviour
{
}
