/*
 * Handles a water trigger. When the player enters, it is moved to spawnPoint's position and
 * rotation. When a Pickable enters, it is removed from the PickableController's pool. Both cases
 * play the water sound from an AudioController on this object. The two controllers are found by
 * tag the first time they are used and then cached. Colliders with any other tag are ignored.
 */
using UnityEngine;

public class Water_Respawn : MonoBehaviour
{
    [SerializeField]
    private GameObject spawnPoint;
    private PickableController m_pickableController;
    private AudioController audioController;
    private PlayerController m_playerController;

    /// <summary>
    /// The controller is found through the GameController tag on first access, then reused.
    /// </summary>
    private PickableController pickableController
    {
        get
        {
            if (!m_pickableController)
            {
                m_pickableController = GameObject.FindGameObjectWithTag("GameController").GetComponent<PickableController>();

            }
            return m_pickableController;
        }
    }

    private PlayerController playerController
    {
        get
        {
            if (!m_playerController)
            {
                m_playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

            }
            return m_playerController;
        }
    }

    // Use this for initialization
    void Start()
    {
        // The AudioController must sit on the same GameObject as this component.
        audioController = GetComponent<AudioController>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // Moves the Player-tagged object found by the lookup, not the entering collider's own
            // transform.
            playerController.transform.position = spawnPoint.transform.position;
            playerController.transform.rotation = spawnPoint.transform.rotation;
            audioController.PlayWaterSound();
        }
        if (other.tag == "Pickable")
        {
            // The stone is only removed from the controller's pool. It is not moved or destroyed
            // here.
            pickableController.RemovePickable(other.gameObject.GetComponent<Pickable>());
            audioController.PlayWaterSound();
        }

    }

}
