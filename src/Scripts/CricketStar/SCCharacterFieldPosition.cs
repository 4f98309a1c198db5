/*
 * An empty component with no members, usable only as a marker on a GameObject.
 */
using UnityEngine;

public class SCCharacterFieldPosition : MonoBehaviour
{
}
