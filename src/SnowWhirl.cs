/*
 * Spawns a copy of the walkParticles prefab at this object's position and rotation, then destroys
 * that copy half a second later through a coroutine. Both public methods do exactly the same
 * thing, so either can be called.
 */
using System.Collections;
using UnityEngine;

public class SnowWhirl : MonoBehaviour
{
    public ParticleSystem walkParticles;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DrawWalkParticles()
    {
        ParticleSystem ps = Instantiate(walkParticles, transform.position, transform.rotation);
        // The coroutine is started by its string name, so the string must match WaitAndDestroy
        // exactly or no coroutine runs.
        StartCoroutine("WaitAndDestroy", ps.gameObject);
    }

    public void DrawSnowWhirl()
    {
        ParticleSystem ps = Instantiate(walkParticles, transform.position, transform.rotation);
        StartCoroutine("WaitAndDestroy", ps.gameObject);

    }

    IEnumerator WaitAndDestroy(GameObject walkParticle)
    {
        // The whole spawned object is removed after 0.5 seconds, however long its particles would
        // otherwise play.
        yield return new WaitForSeconds(0.5f);
        Destroy(walkParticle);
    }
}
