using UnityEngine;

/// <summary>
/// The global message bar.
/// </summary>
public class CentralMessageBar : MonoBehaviour
{
}
