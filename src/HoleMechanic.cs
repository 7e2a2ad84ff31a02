/*
 * State of one hole, driven by two flags set elsewhere. Spawned, set by the carrot spawners,
 * enables the collider. Collected, set by PlayerScript.TryToPull, disables the collider, clears
 * Spawned and, 0.55 s later, removes the carrot and activates the first child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HoleMechanic : MonoBehaviour
{
    public bool Spawned;
    public bool Collected;

    private void Update()
    {
        if (Collected)
        {
            GetComponent<BoxCollider>().enabled = false;
            Spawned = false;
            StartCoroutine(PlayParticles());
            // Cleared at once so the collection work runs only once per pull.
            Collected = false;
        }

        if (Spawned)
        {
            GetComponent<BoxCollider>().enabled = true;
        }
    }

    private IEnumerator PlayParticles()
    {
        // Real time, so the delay is not affected by Time.timeScale.
        yield return new WaitForSecondsRealtime(0.55f);

        // Child 1 is expected to be the carrot a spawner added after the hole's own child 0. With
        // only one child, nothing changes.
        if (transform.childCount > 1)
        {
            Destroy(transform.GetChild(1).gameObject);
            transform.GetChild(0).gameObject.SetActive(true);
        }       
    }
}
