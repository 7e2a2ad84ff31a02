/*
 * Manages the lobby and each player's power icon. OnPlayerJoined puts every new player on a team,
 * gives it that team's spawn point and icon slot, and assigns its index within the team.
 * CheckIfAllReady polls each frame until the teams are the same size and everyone is ready. It
 * then blocks further joins and starts the countdown animation. After 4 real seconds the doors
 * open and isGameStarted is set. SetSuperPowerIcon resets a player's slot to emptyIcon when a
 * power is spent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class InputObjectController : MonoBehaviour
{
    public Transform team1SpawnPoint;
    public Transform team2SpawnPoint;
    public GameManager gameManager;

    public List<Image> superPowerIconsTeam1 = new List<Image>(2);
    public List<Image> superPowerIconsTeam2 = new List<Image>(2);

    public List<DoorMovement> doors = new List<DoorMovement>(2);
    public Animator countdownText;

    /// <summary>
    /// Filled by OnPlayerJoined and read by the readiness poll.
    /// </summary>
    private List<PlayerScript> players = new List<PlayerScript>(4);

    private PlayerInputManager playerInputManager;

    public Sprite emptyIcon;

    private void Start()
    {
        playerInputManager = GetComponent<PlayerInputManager>();
        StartCoroutine(CheckIfAllReady());
    }

    private IEnumerator CheckIfAllReady()
    {
        while (true)
        {
            if (gameManager.isGameStarted)
            {
                break;
            }
            // Requires at least one player and equal team counts. For example, three players (1
            // and 2) keep waiting even if all are ready.
            if (players.Count > 0 && gameManager.team1PlayerCount == gameManager.team2PlayerCount)
            {
                bool allReady = true;
                foreach (var player in players)
                {
                    allReady = allReady && player.isReady;
                }

                if (allReady)
                {
                    // The loop exits right after, so the doors, the join lock and the countdown
                    // are each triggered once.
                    StartCoroutine(OpenDoors(allReady));
                    playerInputManager.DisableJoining();
                    countdownText.SetTrigger("Countdown");
                    break;
                }
            }

            // Waits one frame between checks, and stops polling once the match has started.
            yield return new WaitForEndOfFrame();
        }
    }

    private IEnumerator OpenDoors(bool allReady)
    {
        yield return new WaitForSecondsRealtime(4);

        if (allReady)
        {
            foreach (var door in doors)
            {
                door.OpenDoor();
                // Set inside the loop, so an empty doors list would leave the match unstarted.
                gameManager.isGameStarted = true;
            }
        }
    }

    public void OnPlayerJoined(PlayerInput input)
    {
        players.Add(input.GetComponent<PlayerScript>());      

        // Ties go to team 2, so seats fill in this order: 0/0 gives team 2 index 0, 0/1 gives team
        // 1 index 0, 1/1 gives team 2 index 1, and 1/2 gives team 1 index 1.
        if (gameManager.team2PlayerCount > gameManager.team1PlayerCount)
        {
            input.GetComponent<SuperPowerController>().superPowerIcon = superPowerIconsTeam1[gameManager.team1PlayerCount];
            // The count before incrementing becomes the player's index within the team. The same
            // number picks its icon slot and is later passed back to SetSuperPowerIcon.
            input.GetComponent<SimpleControllerGameplay>().playerIndex = gameManager.team1PlayerCount;
            input.transform.position = team1SpawnPoint.position;
            gameManager.team1PlayerCount++;
            input.GetComponent<PlayerScript>().team = PlayerScript.Team.Team1;

            foreach (var particle in input.GetComponent<PlayerScript>().teamIndicators)
            {
                // Team1 players are marked red and Team2 blue, matching GameManager's red and blue
                // win panels.
                particle.startColor = Color.red;
            }

            input.GetComponent<SimpleControllerGameplay>().SetStatusTextToJoinedState(PlayerScript.Team.Team1, gameManager);

        }
        else
        {
            input.GetComponent<SuperPowerController>().superPowerIcon = superPowerIconsTeam2[gameManager.team2PlayerCount];
            input.GetComponent<SimpleControllerGameplay>().playerIndex = gameManager.team2PlayerCount;
            input.transform.position = team2SpawnPoint.position;
            gameManager.team2PlayerCount++;
            input.GetComponent<PlayerScript>().team = PlayerScript.Team.Team2;

            foreach (var particle in input.GetComponent<PlayerScript>().teamIndicators)
            {
                particle.startColor = Color.blue;
            }

            input.GetComponent<SimpleControllerGameplay>().SetStatusTextToJoinedState(PlayerScript.Team.Team2, gameManager);
        }
    }

    public void SetSuperPowerIcon(int playerIndex, int team)
    {
        // 0 is Team1, the first value of PlayerScript.Team. Any other value uses the team 2 list.
        if(team == 0)
        {
            superPowerIconsTeam1[playerIndex].sprite = emptyIcon;
        } 
        else
        {
            superPowerIconsTeam2[playerIndex].sprite = emptyIcon;
        }
    }
}
