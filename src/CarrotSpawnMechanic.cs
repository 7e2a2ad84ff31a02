/*
 * Spawns carrots into random holes for as long as the object lives. Each round waits a random
 * delay between minSpawnRate and maxSpawnRate, then picks one hole. If that hole is already
 * Spawned, the round is skipped. Otherwise a carrot is parented to the hole and the hole is
 * flagged, which makes HoleMechanic enable its collider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarrotSpawnMechanic : MonoBehaviour
{
    public List<HoleMechanic> wholes;
    public float minSpawnRate;
    public float maxSpawnRate;
    public GameObject carrot;

    private void Start()
    {
        StartCoroutine(SpawnCarrotTimer());
    }
    private IEnumerator SpawnCarrotTimer()
    {
        yield return new WaitForSeconds(Random.Range(minSpawnRate, maxSpawnRate));

        // The int overload excludes the upper bound, so the index runs from 0 to wholes.Count - 1.
        int holeIndex = Random.Range(0, wholes.Count);
        var hole = wholes[holeIndex];

        if (!hole.Spawned)
        {
            var carrot = Instantiate(this.carrot, hole.transform.position, Quaternion.Euler(-90, 0, 0));

            carrot.transform.SetParent(hole.transform);

            hole.Spawned = true;
        }

        // Ends this coroutine and starts a fresh round, so only one spawn timer runs at a time.
        StopAllCoroutines();
        StartCoroutine(SpawnCarrotTimer());
    }

    private void SpawnCarrot()
    {

    }
}
