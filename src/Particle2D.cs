using UnityEngine;

/// <summary>
/// A 2D particle effect of the UI (art): it plays while enabled; nothing is drawn here.
/// </summary>
public class Particle2D : MonoBehaviour
{
}
