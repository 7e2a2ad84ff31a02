/*
 * Base class for pick-up powers. When a Player-tagged collider touches the trigger, the power goes
 * to that player's SuperPowerController, which then calls OnPicked and later Use.
 */
using UnityEngine;

public abstract class BasePowerUp : MonoBehaviour
{
    public Sprite powerIcon;
    public int playerOwnerIndex;
    public int team;

    public abstract void Use();
    public abstract void OnPicked(GameObject owner);

    private void OnTriggerEnter(Collider other)
    {
        // The other collider is assumed to carry a SuperPowerController. It ignores the call if
        // its owner already holds a power.
        if (other.gameObject.tag == "Player")
        {            
            other.GetComponent<SuperPowerController>().CollectSuperPower(this.gameObject);
        }
    }
}
