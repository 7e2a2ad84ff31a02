/*
 * Runs a timed match. Each frame it copies both basket scores to the texts, counts timeRemaining
 * down while isGameStarted is set, and shows the time as mm:ss. When time reaches zero it freezes
 * every player, shows the red-win, blue-win or draw panel, hides the match HUD, and after three
 * seconds sets isInputActive. From then on MoveUp, MoveDown and TriggerButton drive the menu
 * buttons.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    #region UI
    public BasketScript basket1;
    public BasketScript basket2;

    public TextMeshProUGUI teamOneScoreText;
    public TextMeshProUGUI teamTwoScoreText;

    public TextMeshProUGUI timerText;
    /// <summary>
    /// Match length in seconds. It only counts down after isGameStarted becomes true.
    /// </summary>
    public float timeRemaining;

    /// <summary>
    /// Incremented by InputObjectController as players join, and compared there to decide when the
    /// teams are balanced.
    /// </summary>
    public int team1PlayerCount;
    public int team2PlayerCount;

    /// <summary>
    /// Guards the one-time game-over block. Nothing here sets it back to true, so a second
    /// game-over needs a fresh scene.
    /// </summary>
    private bool check = true;

    public bool isGameStarted;
    public bool isInputActive;

    public GameObject GameOverUI;

    public GameObject Score1;
    public GameObject Score2;
    public GameObject Bottom;
    public GameObject Timer;

    public GameObject blueTeamWonUI;
    public GameObject redTeamWonUI;

    public GameObject draw;

    public List<Button> Buttons;
    public int currentIndex;
    public Button currentButton;

    #endregion

    public GameObject powerUpManager;

    private void Start()
    {
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isGameStarted)
        {
            // Activated every frame once the match starts. A spawner on that object only begins
            // its Start work when it first becomes active.
            powerUpManager.SetActive(true);
        }

        teamOneScoreText.SetText(basket1.score.ToString());
        teamTwoScoreText.SetText(basket2.score.ToString());

        if (timeRemaining > 0)
        {
            if (isGameStarted)
            {
                timeRemaining -= Time.deltaTime;
            }
            
        }

        DisplayTime(timeRemaining);

        if (timeRemaining <= 0)
        {
            // Both branches select Buttons[currentIndex]. The selection is re-applied every frame
            // after time runs out, so the EventSystem highlight follows MoveUp and MoveDown.
            if (currentIndex != 0)
            {
                currentButton = Buttons[currentIndex];
            }
            else
            {
                currentButton = Buttons[0];
            }

            EventSystem.current.SetSelectedGameObject(currentButton.gameObject);

            if (check)
            {
                // Stops all movement and running animations. Child 0 of each controller is
                // expected to hold the Animator.
                SimpleControllerGameplay[] allObjects = FindObjectsOfType<SimpleControllerGameplay>();

                foreach (var item in allObjects)
                {
                    item.canMove = false;
                    item.transform.GetChild(0).GetComponent<Animator>().SetBool("isRunning", false);
                    item.rotationLerp = 0;
                }

                Invoke("ActivateInput", 3);

                // A higher basket1 score shows the red panel, and red is the colour
                // InputObjectController gives Team1. Equal scores show the draw panel.
                if (basket1.score > basket2.score)
                {
                    redTeamWonUI.SetActive(true);
                }
                else if (basket1.score < basket2.score)
                {
                    blueTeamWonUI.SetActive(true);
                }
                else
                {
                    draw.SetActive(true);
                }

                Bottom.SetActive(false);
                Score1.SetActive(false);
                Score2.SetActive(false);
                Timer.SetActive(false);
                GameOverUI.SetActive(true);
                check = false;
            }           
        }
    }

    void DisplayTime(float timeToDisplay)
    {
        // Example: 125.7 s gives minutes = 2 and seconds = 5, shown as "02:05".
        float minutes = Mathf.FloorToInt(timeToDisplay / 60);
        float seconds = Mathf.FloorToInt(timeToDisplay % 60);

        timerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    public void RestartGame()
    {
        SceneManager.LoadScene(2);
    }

    public void MainMenu()
    {
        SceneManager.LoadScene(0);
    }

    public void MoveUp()
    {
        // Stops at 0. MoveDown stops at Buttons.Count - 1, so currentIndex always stays within
        // Buttons.
        if (currentIndex != 0)
        {
            currentIndex -= 1;
        }
    }

    public void MoveDown()
    {
        if (currentIndex < Buttons.Count - 1)
        {
            currentIndex += 1;
        }
    }

    /// <summary>
    /// Invoked 3 s after time runs out: from then on the players' Up, Down and Submit work the menu.
    /// </summary>
    private void ActivateInput()
    {
        isInputActive = true;
    }

    public void TriggerButton()
    {
        // currentButton is only assigned by Update after time runs out, so it should be called
        // only after the game-over screen is up.
        currentButton.onClick.Invoke();
    }
}
