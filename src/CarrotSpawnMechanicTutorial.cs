/*
 * Tutorial version of the spawner: each SpawnCarrot call puts one carrot into the single assigned
 * hole and flags it Spawned. There is no random delay and no repeat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarrotSpawnMechanicTutorial : MonoBehaviour
{
    public HoleMechanic whole;
    public GameObject carrot;

    public bool spawn;

    public void SpawnCarrot()
    {
        StartCoroutine(SpawnCarrotTimer());
    }

    private IEnumerator SpawnCarrotTimer()
    {
        yield return new WaitForSeconds(0);


        var carrot = Instantiate(this.carrot, whole.transform.position, Quaternion.Euler(-90, 0, 0));

        carrot.transform.SetParent(whole.transform);

        // Spawned is what makes HoleMechanic turn the hole's collider on so the player can pull
        // the carrot.
        whole.Spawned = true;

        StopAllCoroutines();
    }
}
