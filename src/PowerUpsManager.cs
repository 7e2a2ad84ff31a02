/*
 * Drops gacha pouches for as long as the object lives. Each one waits a random whole number of
 * seconds, appears at a random X/Z at height 18, and is eased down by minY with iTween.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerUpsManager : MonoBehaviour
{
    public GameObject gachaPrefab;
    public int minTime = 3;
    public int maxTime = 8;

    public float minX = 2.33f, maxX = 9.82f;
    public float maxZ = -6.55f, minZ = 0.72f;
    public float minY = 11;

    void Start()
    {
        StartCoroutine(SpawnGachaSuperPower());
    }

    IEnumerator SpawnGachaSuperPower()
    {
        while (true)
        {
            // The int overload excludes maxTime, so the defaults give 3 to 7 seconds.
            yield return new WaitForSeconds(Random.Range(minTime, maxTime));

            // Z is drawn from maxZ to minZ. With the defaults this is -6.55 to 0.72.
            var position = new Vector3(Random.Range(minX, maxX), 18, Random.Range(maxZ, minZ));

            var pouchGacha = Instantiate(gachaPrefab, position, Quaternion.identity);

            // Moves down by minY, so with the default 11 the pouch falls from 18 to 7.
            iTween.MoveBy(pouchGacha, iTween.Hash("y", -minY, "easeType", "easeInOutExpo"));
        }
    }
}
