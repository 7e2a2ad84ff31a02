/*
 * Carrot-carrying state of one player. Trigger enters track the basket and hole the player is at.
 * Reaching your own team's basket with a carrot scores it, and reaching the other team's basket
 * empty-handed allows a steal. TryToPull pulls from the current hole or, failing that, steals from
 * an adjacent enemy basket. OnStun freezes the player and drops a carried carrot behind them.
 * Animator layer 1 is weighted 1 while a carrot is held and 0 otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    [HideInInspector] public bool isHoldingCarrot;
    [HideInInspector] public bool isNextToBasket;
    [HideInInspector] public bool canSteal;

    private BasketScript currentBasket;
    private HoleMechanic currentHole;

    private SimpleControllerGameplay simpleControllerGameplay;

    public enum Team
    {
        Team1, Team2
    }

    public Team team;

    public List<ParticleSystem> teamIndicators;

    public ParticleSystem stunEfect;

    public GameObject carrot;

    public GameObject dropPrefab;

    public bool isReady;

    /// <summary>
    /// Set by a pull so Update fades layer 1 in, rather than switching it on at once as a pick-up
    /// or steal does.
    /// </summary>
    private bool switchLayer;
    private float layerWeight;
    private float layerWeightDefault = 1;
    private void Awake()
    {
        simpleControllerGameplay = GetComponent<SimpleControllerGameplay>();
    }

    private void Update()
    {
        if (switchLayer)
        {
            // Adds the frame time each frame, so the fade takes about one second (about 60 frames
            // at 60 fps). layerWeight then returns to 0, ready for the next pull.
            if(layerWeight < 1)
            {
                layerWeight += Time.deltaTime;
                simpleControllerGameplay.anim.SetLayerWeight(1, layerWeight);
            }
            else
            {
                switchLayer = false;
                layerWeight = 0;
            }                 
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Basket")
        {
            isNextToBasket = true;
            currentBasket = other.gameObject.GetComponent<BasketScript>();

            // Own basket: the basket's team enum must match the player's team.
            if(currentBasket.teamBasket == BasketScript.TeamBasket.Team1 && team == Team.Team1 ||
                currentBasket.teamBasket == BasketScript.TeamBasket.Team2 && team == Team.Team2)
            {
                if (isHoldingCarrot)
                {
                    currentBasket.IncrementBasket();
                    carrot.SetActive(false);
                    simpleControllerGameplay.anim.SetLayerWeight(1, 0);
                    isHoldingCarrot = false;
                }
            }
            else
            {
                // A steal is allowed only when the player arrives empty-handed. The flag is
                // cleared on exit or when a carrot is taken.
                if (!isHoldingCarrot)
                {
                    canSteal = true;
                }
            }
        }

        if(other.gameObject.tag == "Hole")
        {
            currentHole = other.gameObject.GetComponent<HoleMechanic>();
        }

        // A Carrot-tagged object touched empty-handed is destroyed and shown as the held carrot.
        if(other.gameObject.tag == "Carrot")
        {
            if (!isHoldingCarrot)
            {
                simpleControllerGameplay.anim.SetLayerWeight(1, 1);
                carrot.SetActive(true);
                isHoldingCarrot = true;
                canSteal = false;
                Destroy(other.gameObject);
            }
        }        
    }

    public void TryToPull()
    {
        if(currentHole != null)
        {
            // Makes the HoleMechanic disable its collider and swap out the carrot.
            currentHole.Collected = true;
            isHoldingCarrot = true;
            currentHole = null;

            simpleControllerGameplay.anim.SetTrigger("Pull");
            simpleControllerGameplay.anim.SetBool("isRunning", false);
            simpleControllerGameplay.canMove = false;

            // The carrot model is shown and movement restored by EnablePlayerControls 0.5 s later.
            Invoke(nameof(EnablePlayerControls), 0.5f);

            switchLayer = true;
        }
        else
        {
            if (isNextToBasket && canSteal)
            {
                // Takes one point from the enemy basket and gives the carrot to this player.
                currentBasket.DecrementBasket();
                simpleControllerGameplay.anim.SetLayerWeight(1, 1);
                carrot.SetActive(true);
                isHoldingCarrot = true;
                canSteal = false;
            }
        }       
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Basket")
        {
            // currentBasket keeps its last value, but both flags are cleared, so no steal or score
            // can come from it until the player re-enters.
            isNextToBasket = false;
            canSteal = false;
        }

        if (other.gameObject.tag == "Hole")
        {
            currentHole = null;
        }
    }

    public void OnStun(int duration)
    {
        // Cancels a pending pull-end so it cannot give movement back or show the carrot during the
        // stun.
        CancelInvoke(nameof(EnablePlayerControls));
        simpleControllerGameplay.canMove = false;
        stunEfect.Play();
        StartCoroutine(RemoveStunWithDelay(duration));

        if (isHoldingCarrot)
        {
            carrot.SetActive(false);
            simpleControllerGameplay.anim.SetLayerWeight(1, 0);
            Instantiate(dropPrefab,
                transform.position + transform.forward.normalized * -1.5f, Quaternion.identity);
            isHoldingCarrot = false;
        }
    }

    private IEnumerator RemoveStunWithDelay(int delay)
    {
        simpleControllerGameplay.anim.SetBool("Stunned", true);
        // Whole seconds only. The Stunned animation flag and the particle effect last for the same
        // time.
        yield return new WaitForSeconds(delay);
        simpleControllerGameplay.canMove = true;

        stunEfect.Stop();
        simpleControllerGameplay.anim.SetBool("Stunned", false);
    }

    public void EnablePlayerControls()
    {
        carrot.SetActive(true);
        simpleControllerGameplay.canMove = true;
    }
}
