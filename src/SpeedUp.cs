/*
 * A timed speed boost. Use multiplies the player's currentSpeed (based on defaultSpeed) and
 * animator speed by speedMultiplier and hides the mesh. After duration seconds it restores both
 * and destroys itself. The player is reached as transform.parent.parent, so the power's parent
 * (the handle) must be a direct child of the object carrying SimpleControllerGameplay and
 * SuperPowerController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpeedUp : BasePowerUp
{
    public float duration = 3f;
    public float speedMultiplier = 2f;

    private float normalSpeed;
    private float normalAnimationSpeed;

    public GameObject particle;

    public override void OnPicked(GameObject owner)
    {
        team = (int)owner.GetComponent<PlayerScript>().team;
        playerOwnerIndex = owner.GetComponent<SimpleControllerGameplay>().playerIndex;
    }

    public override void Use()
    {
        // Based on defaultSpeed, not currentSpeed, so the restore always returns the player to the
        // default.
        normalSpeed = transform.parent.parent.GetComponent<SimpleControllerGameplay>().defaultSpeed;

        // If the player already runs at the boosted speed, Use returns before the icon is blanked
        // or a timer starts.
        if (transform.parent.parent.GetComponent<SimpleControllerGameplay>().currentSpeed ==
            transform.parent.parent.GetComponent<SimpleControllerGameplay>().defaultSpeed * speedMultiplier)
        {
            return;
        }

        FindObjectOfType<InputObjectController>().SetSuperPowerIcon(playerOwnerIndex, team);

        // Only the mesh is hidden; the object stays alive because its coroutine does the restore.
        GetComponent<MeshRenderer>().enabled = false;

        // Saved before doubling so Timer can restore it.
        normalAnimationSpeed = transform.parent.parent.GetComponent<SuperPowerController>().animator.speed;

        // Example: defaultSpeed 5 with multiplier 2 gives currentSpeed 10, and an animator speed
        // of 1 becomes 2.
        transform.parent.parent.GetComponent<SimpleControllerGameplay>().currentSpeed = normalSpeed * speedMultiplier;
        transform.parent.parent.GetComponent<SuperPowerController>().animator.speed *= speedMultiplier;

        particle.SetActive(true);
        StartCoroutine(Timer());
    }

    private IEnumerator Timer()
    {
        yield return new WaitForSeconds(duration);
        transform.parent.parent.GetComponent<SimpleControllerGameplay>().currentSpeed = normalSpeed;
        transform.parent.parent.GetComponent<SuperPowerController>().animator.speed = normalAnimationSpeed;
        Destroy(gameObject);
    }
}
