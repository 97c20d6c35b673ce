using UnityEngine;

/// <summary>
/// Marks the child object that holds a character's AudioSource.
/// </summary>
public class SoundHolder : MonoBehaviour
{
}
