using UnityEngine;

/// <summary>
/// The popup that confirms a cup's reset.
/// </summary>
public class ChampionReset : MonoBehaviour
{
}
