/*
 * A melee power. Use blanks the owner's icon, stuns one Player-tagged collider found in a box at
 * startpoint, plays the swing animation and destroys the hammer one second later.
 */
using UnityEngine;

public class Hammer : BasePowerUp
{
    public Transform startpoint;
    public float range = 2f;
    public int stunSeconds = 4;

    public Animator hammerMesh;

    public ParticleSystem particle;
    public ParticleSystem particle2;
    public ParticleSystem textParticle;
    public override void OnPicked(GameObject owner)
    {
        team = (int)owner.GetComponent<PlayerScript>().team;
        playerOwnerIndex = owner.GetComponent<SimpleControllerGameplay>().playerIndex;
    }

    public override void Use()
    {
        FindObjectOfType<InputObjectController>().SetSuperPowerIcon(playerOwnerIndex, team);
        // OverlapBox takes half extents. With a scale of (1,1,1) and range 2, the box is 4 units
        // on each side.
        var colliders = Physics.OverlapBox(startpoint.position, transform.localScale * range);

        foreach (var item in colliders)
        {
            if(item.tag == "Player")
            {
                var target = item.GetComponent<PlayerScript>();
                target.OnStun(stunSeconds);
                break; // pra so bater em um
            }
        }
        hammerMesh.SetTrigger("hammer");
        // The one-second delay leaves time for the "hammer" animation before the object is
        // removed.
        Destroy(gameObject,1);
    }

    public void PlayAnimation()
    {
        particle.Play();
        particle2.Play();
        textParticle.Play();
        // The two impact particles are unparented so the delayed Destroy in Use does not take them
        // with the hammer. textParticle stays attached and goes with it.
        particle.gameObject.transform.SetParent(null);
        particle2.gameObject.transform.SetParent(null);
    }
}
