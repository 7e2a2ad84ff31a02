using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PowerUpGacha : MonoBehaviour
{
    public List<int> dropRates; //dropRates[0] = 50, dropRates[1] = 70, dropRates[2] = 90, dropRates[3] = 100, probabilidade de 0 a 50, 51 a 70 ...
    public List<GameObject> dropTable;
    public void SpawnRandomPowerUp(GameObject player)
    {
        // A refused pouch is not destroyed, so another player can still take it.
        if (player.GetComponent<SuperPowerController>().currentSuperPower)
        {
            return; // nao pega se ja tiver ocupado
        }
        var value = Random.Range(0, dropRates.Last()); // gera um valor de 0 ao ultimo drop rate
        GameObject powerUp = dropTable.Last(); // default power up vai ser o ultimo

        // Rates are cumulative and must ascend, with dropTable aligned by index. With
        // 50,70,90,100: 0–49 gives index 0 (50%), 50–69 gives 1, 70–89 gives 2 and 90–99 gives 3.
        int counter = 0;
        foreach (var dropRate in dropRates)
        {
            if (value < dropRate)
            {
                powerUp = dropTable[counter];
                break;
            }
            else
            {
                counter++;
            }
        }
        //pega o contador e ve qual power up tem naquele index da lista de power ups
        player.GetComponent<SuperPowerController>().CollectSuperPower(Instantiate(
                                powerUp, transform.position, Quaternion.identity));

        Destroy(gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            SpawnRandomPowerUp(other.gameObject);
        }
    }
}
