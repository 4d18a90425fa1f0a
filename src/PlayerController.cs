using UnityEngine;

/// <summary>
/// Marks the player; Water_Respawn moves its transform.
/// </summary>
public class PlayerController : MonoBehaviour
{
}
