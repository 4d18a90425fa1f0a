using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stones that are not in a nest. It starts with every Pickable-tagged object in the scene.
/// </summary>
public class PickableController : MonoBehaviour
{
    private HashSet<Pickable> pickables = new HashSet<Pickable>();

    void Start()
    {
        foreach (GameObject stone in GameObject.FindGameObjectsWithTag("Pickable"))
        {
            AddPickable(stone.GetComponent<Pickable>());
        }
    }

    public void AddPickable(Pickable pickable)
    {
        pickables.Add(pickable);
    }

    public void RemovePickable(Pickable pickable)
    {
        pickables.Remove(pickable);
    }

    public int Length()
    {
        return pickables.Count;
    }
}
