/*
 * A throwable power that stuns each Player-tagged collider within explosionRadious when it
 * explodes. OnPicked starts the fuse. Use detaches the bomb and launches it with physics. It
 * explodes when it hits a Player or when the fuse runs out, and Explode then destroys the bomb.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bomb : BasePowerUp
{
    public float throwingSpeed = 30;
    public float explosionRadious = 50;
    public int stunSeconds = 2;
    public float secondsBeforeExplosion = 4f;
    public GameObject explosionParticle;
    public Animator bombAnimator;
    public override void Use()
    {
        transform.SetParent(null);
        // Turning off the trigger makes the thrown bomb collide physically, so OnCollisionEnter
        // can fire and the base OnTriggerEnter can no longer hand it to another player.
        GetComponent<Collider>().isTrigger = false;
        GetComponent<Rigidbody>().useGravity = true;


        Vector3 throwingVector = transform.forward;
        // Adds an upward part of throwingSpeed * 0.05. With the default 30 and a level forward of
        // (0,0,1), this gives (0,1.5,1), and the velocity below is (0,45,30).
        throwingVector += new Vector3(0, throwingSpeed * 0.05f, 0);
        GetComponent<Rigidbody>().velocity = throwingVector * throwingSpeed;
        
        // Blanks the owner's HUD slot, which is looked up by playerOwnerIndex and team.
        FindObjectOfType<InputObjectController>().SetSuperPowerIcon(playerOwnerIndex, team);
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            Explode();
        }
    }

    IEnumerator Timer()
    {
        yield return new WaitForSeconds(secondsBeforeExplosion);
        Explode();
    }

    public void Explode() 
    {
        // A thrown bomb cleared its owner's icon in Use.
        if (transform.parent != null)
        {
            FindObjectOfType<InputObjectController>().SetSuperPowerIcon(playerOwnerIndex, team);
        }

        bombAnimator.SetTrigger("attack");
        // Every collider inside the sphere is checked, including the owner's if the bomb is still
        // close to them.
        var players = Physics.OverlapSphere(transform.position, explosionRadious);

        foreach (var player in players)
        {
            //stun
            if(player.tag == "Player")
            {
                // A Player-tagged collider is expected to have a PlayerScript on the same object.
                var stunned = player.GetComponent<PlayerScript>();
                stunned.OnStun(stunSeconds);
            }
        }       

        PlayExplosionEffects();
        Destroy(gameObject);
    }

    void PlayExplosionEffects()
    {
        Instantiate(explosionParticle, transform.position, Quaternion.identity);
    }

    public override void OnPicked(GameObject owner)
    {
        team = (int) owner.GetComponent<PlayerScript>().team;
        playerOwnerIndex = owner.GetComponent<SimpleControllerGameplay>().playerIndex;

        // The fuse starts at pick-up, not at the throw. The secondsBeforeExplosion (4 s by
        // default) counts time spent held as well as time in flight.
        StartCoroutine(Timer());
    }
}
