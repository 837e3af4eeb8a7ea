using UnityEngine;

// The global message bar.
public class CentralMessageBar : MonoBehaviour
{
}
