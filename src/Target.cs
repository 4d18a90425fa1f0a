/*
 * Acts as a nest trigger that scores pickables placed inside it. On entry, a stone gets its owner
 * set from lastCarriedBy and is flagged as at the nest. It is taken out of the
 * PickableController's pool, and the remaining-stone count and points are pushed to the
 * PointsController before a sound plays. On exit, the same steps run in reverse, so the running
 * total follows what is actually inside. The stones inside can be queried for the nest's points
 * and its most valuable stone.
 */
using System.Collections.Generic;
using UnityEngine;

public class Target : MonoBehaviour
{
    public bool isPlayerNest;
    private PickableController pickableController;
    private int points;
    public string name = "default";
    private GameObject playerPicker;
    /// <summary>
    /// Records which colliders are inside, so the same stone is never scored twice and only
    /// recorded stones are un-scored on exit.
    /// </summary>
    private List<Collider> objectsAtTarget = new List<Collider>();
    private PointsController m_pointsController;

    /// <summary>
    /// Looks up the controller by the GameController tag on first use and caches it after that.
    /// </summary>
    private PointsController pointsController
    {
        get
        {
            if (!m_pointsController)
            {
                m_pointsController = GameObject.FindGameObjectWithTag("GameController").GetComponent<PointsController>();

            }
            return m_pointsController;
        }
    }

    void Start()
    {
        pickableController = GameObject.FindGameObjectWithTag("GameController").GetComponent<PickableController>();
        // Needs a Player-tagged object with a child named Picker. Stone ownership is compared
        // against that child when choosing a sound.
        playerPicker = GameObject.FindGameObjectWithTag("Player").transform.Find("Picker").gameObject;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Pickable" && !objectsAtTarget.Contains(other))
        {
            objectsAtTarget.Add(other);
            Pickable pickable = other.GetComponent<Pickable>();

            // When picked up the player becomes the last carried by
            // player side we use lastCarriedBy because it basically counts his own picker
            // Enemy side we will need to call the enemy picker because we will not update
            // the lastcarried by attribute.
            pickable.belongsToPlayer = pickable.lastCarriedBy;

            pickable.isAtNest = true;
            pickableController.RemovePickable(pickable);
            // set amount of pickables
            pointsController.SetLeftStones(pickableController.Length());
            points += pickable.value;
            pointsController.AddPoints(this, pickable.value);
            pointsController.UpdateGUI();

            //Play different sound based on if it's enemy or player stone
            if (pickable.belongsToPlayer == playerPicker)
                if (pickable.value < 3)
                    FMODUnity.RuntimeManager.PlayOneShot("event:/SFX/Stone_Sounds/Stone_Normal_Nest", this.transform.position);
                else FMODUnity.RuntimeManager.PlayOneShot("event:/SFX/Stone_Sounds/Stone_Special_Nest", this.transform.position);
            else
                FMODUnity.RuntimeManager.PlayOneShot("event:/SFX/Stone_Sounds/Stone_Enemy_Nest", this.transform.position);

        }
    }

    private void OnTriggerExit(Collider other)
    {

        // Only colliders recorded on entry are handled, so a non-Pickable or unrecorded collider
        // leaving changes nothing.
        if (objectsAtTarget.Contains(other))
        {

            objectsAtTarget.Remove(other);
            Pickable pickable = other.GetComponent<Pickable>();

            pickable.isAtNest = false;
            pickableController.AddPickable(pickable);
            // set amount of pickables
            pointsController.SetLeftStones(pickableController.Length());
            // This undoes the entry exactly. For example, a value-2 stone that enters and then
            // leaves gives a net change of 0, both here and in the controller.
            points -= pickable.value;
            pointsController.AddPoints(this, -pickable.value);
            pointsController.UpdateGUI();
        }

    }

    public int GetPoints()
    {
        return points;
    }

    /// <summary>
    /// Scans the stones inside and keeps the first one with the strictly highest value. For values
    /// 2, 5, 5, the first 5 is returned. The result is null when the nest is empty or no value is
    /// above 0.
    /// </summary>
    public Pickable GetMostValuableStone()
    {
        int mostValuable = 0;
        Pickable mostValuableStone = null;
        foreach (Collider objectAtTarget in objectsAtTarget)
        {
            Pickable pickable = objectAtTarget.gameObject.GetComponent<Pickable>();
            if (pickable.value > mostValuable)
            {
                mostValuable = pickable.value;
                mostValuableStone = pickable;
            }
        }

        return mostValuableStone;

    }
}
