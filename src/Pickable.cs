using UnityEngine;

/// <summary>
/// A stone. lastCarriedBy is the picker that carried it last; a nest copies it to belongsToPlayer.
/// </summary>
public class Pickable : MonoBehaviour
{
    public int value;
    public bool isAtNest;
    public GameObject lastCarriedBy;
    public GameObject belongsToPlayer;
}
