/*
 * Holds at most one power per player. CollectSuperPower ignores new powers while one is held.
 * Otherwise it parents the power to superPowerHandle at zero offset, lets it record its owner via
 * OnPicked, and shows its icon. UsePower fires the held power and forgets it; clearing the icon
 * and destroying the object are left to the power.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class SuperPowerController : MonoBehaviour
{
    public GameObject currentSuperPower;
    public Transform superPowerHandle;
    public Animator animator;
    public Image superPowerIcon;

    public void UsePower()
    {
        if(currentSuperPower == null)
        {          
            return; 
        }

        currentSuperPower.GetComponent<BasePowerUp>().Use();
        // Cleared right after Use, whatever Use did, so the slot is free for the next pick-up.
        currentSuperPower = null;
    }

    public void CollectSuperPower(GameObject powerUp)
    {
        // Unity's bool check also treats a destroyed object as empty, so a power that destroyed
        // itself while held frees the slot.
        if (currentSuperPower)
        {
            return;
        }

        currentSuperPower = powerUp;
        currentSuperPower.transform.SetParent(superPowerHandle);
        currentSuperPower.transform.localPosition = Vector3.zero;
        currentSuperPower.transform.localRotation = Quaternion.identity;
        currentSuperPower.GetComponent<BasePowerUp>().OnPicked(gameObject);
        superPowerIcon.sprite = currentSuperPower.GetComponent<BasePowerUp>().powerIcon;
    }
}
