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
    /// <summary>
    /// Loops for good: wait a random delay, try one random hole, then restart itself.
    /// </summary>
    private IEnumerator SpawnCarrotTimer()
    {
        yield return new WaitForSeconds(Random.Range(minSpawnRate, maxSpawnRate));

        int wholeIndex = Random.Range(0, wholes.Count);
        var whole = wholes[wholeIndex];

        // An occupied hole skips this round; no other hole is tried.
        if (!whole.Spawned)
        {
            var transform = whole.GetComponent<Transform>();
            var carrot = Instantiate(this.carrot, transform.position, Quaternion.Euler(-90, 0, 0));

            carrot.transform.SetParent(whole.transform);

            whole.Spawned = true;
        }

        StopAllCoroutines();
        StartCoroutine(SpawnCarrotTimer());
    }

    private void SpawnCarrot()
    {

    }
}
