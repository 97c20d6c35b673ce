using UnityEngine;

/// <summary>
/// Bonus pick-up named by the first-sight hints.
/// </summary>
public class Bonus : MonoBehaviour
{
}
