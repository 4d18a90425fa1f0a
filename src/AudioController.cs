/*
 * Plays fixed FMOD sound events as one-shots at this object's current position, one public method
 * per event, keeping no state between calls.
 */
using FMODUnity;
using UnityEngine;

public class AudioController : MonoBehaviour
{
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayFootstepSound()
    {
        // The position is read once per call, so each sound stays where it started instead of
        // following the object as it moves.
        RuntimeManager.PlayOneShot("event:/SFX/Footsteps/Footsteps", transform.position);
    }
    public void PlayDropStoneSound()
    {
        RuntimeManager.PlayOneShot("event:/SFX/Stone_Sounds/Stone_Putdown", transform.position);
    }
    public void PlayStonePickSound()
    {
        RuntimeManager.PlayOneShot("event:/SFX/Stone_Sounds/Stone_Pickup", transform.position);
    }
    public void PlayAlertSound()
    {
        RuntimeManager.PlayOneShot("event:/SFX/Enemy/Enemy_Alert", transform.position);
    }
    public void PlayPushSound()
    {
        RuntimeManager.PlayOneShot("event:/SFX/Enemy/Enemy_Push", transform.position);
    }
    public void PlayWaterSound()
    {
        RuntimeManager.PlayOneShot("event:/SFX/Fall_Into_Water/Fall_Into_Water", transform.position);
    }
}
