/*
 * Steps a one-player tutorial through numbered stages in Update. Most stages run their body once,
 * guarded by check, and schedule IncrementStage, which advances stage and re-arms check. Others
 * wait for a game condition, such as a score or a held power, before scheduling it. Stage 0 and
 * values above 9 do nothing, so stage must be set to 1 for the tutorial to begin.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    public int stage;

    public GameObject enemyBasket;

    public GameObject hole;

    public CarrotSpawnMechanicTutorial carrotSpawnMechanicTutorial;

    public GameManager manager;

    public GameObject powerup;

    /// <summary>
    /// Cached in stage 2 and read in stage 7 to see whether the player has picked up the power.
    /// </summary>
    SuperPowerController powerupController;

    public GameObject tutorial1;
    public GameObject tutorial2;
    public GameObject tutorial3;
    public GameObject tutorial4;
    public GameObject tutorial5;
    public GameObject tutorial6;
    public GameObject tutorial7;

    public GameObject teamScore;

    /// <summary>
    /// True means the current stage's one-time work is still due. IncrementStage sets it again.
    /// </summary>
    bool check = true;
    public GameObject done;

    private void Start()
    {
        Cursor.visible = false;
    }

    private void Update()
    {
        switch (stage)
        {
            case 1:

                if (check)
                {
                    tutorial1.SetActive(true);
                    // The tutorial1 panel stays up for 3 s.
                    Invoke(nameof(IncrementStage), 3);
                    check = false;
                }
                   
                break;

            case 2:
                if (check)
                {
                    tutorial1.SetActive(false);
                    tutorial2.SetActive(true);

                    // Caches the first controller found, since the tutorial expects a single
                    // player.
                    powerupController = FindObjectOfType<SuperPowerController>();

                    carrotSpawnMechanicTutorial.SpawnCarrot();
                    // The 0.5 s delay lets the carrot spawn before stage 3's 3 s pause.
                    Invoke(nameof(IncrementStage), 0.5f);
                    check = false;
                }
                    
                break;

            case 3:
                
                if(check)
                {
                    Invoke(nameof(IncrementStage), 3);
                    check = false;
                }
                break;

            case 4:
                // These panel changes run every frame of stage 4; only the block below waits for a
                // condition.
                tutorial1.SetActive(false);
                tutorial2.SetActive(false);
                tutorial3.SetActive(true);

                // Waits for the first delivery into basket1.
                if (manager.basket1.score > 0 && check)
                {
                    Debug.Log("show UI to put in base");
                    // Gives the enemyBasket one point and hides the hole. Stage 5 then waits until
                    // manager.basket2 drops to 0, the result a steal gives.
                    enemyBasket.GetComponent<BasketScript>().score = 1;
                    Invoke(nameof(IncrementStage), 0.5f);
                    hole.SetActive(false);
                    check = false;
                }
                break;

            case 5:
                // check stays true until the steal, so this body repeats each frame until then.
                if (check)
                {
                    tutorial1.SetActive(false);
                    tutorial2.SetActive(false);
                    tutorial3.SetActive(false);
                    tutorial4.SetActive(true);

                    enemyBasket.SetActive(true);
                    enemyBasket.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                    manager.teamTwoScoreText.gameObject.SetActive(true);

                    if (manager.basket2.score == 0)
                    {
                        // Once basket2 is empty, the basket child is hidden again and the
                        // tutorial3 panel returns for the next delivery.
                        enemyBasket.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);

                        tutorial1.SetActive(false);
                        tutorial2.SetActive(false);
                        tutorial3.SetActive(true);
                        tutorial4.SetActive(false);
                        Invoke(nameof(IncrementStage), 0.5f);

                        check = false;
                    }
                }

                break;

            case 6:
                // Score above 1 means a second carrot, the stolen one, has been delivered.
                if (manager.basket1.score > 1 && check)
                {
                    tutorial1.SetActive(false);
                    tutorial2.SetActive(false);
                    tutorial3.SetActive(false);
                    tutorial4.SetActive(false);
                    tutorial5.SetActive(true);

                    Invoke(nameof(IncrementStage), 0.5f);

                    // Shows the power-up the player must collect in stage 7.
                    powerup.SetActive(true);

                    check = false;
                }
                break;

            case 7:
                // Waits until the cached controller holds a power, then freezes the player for the
                // final panels.
                if (check && powerupController.currentSuperPower)
                {
                    Invoke(nameof(IncrementStage), 0.1f);
                    FindObjectOfType<SimpleControllerGameplay>().canMove = false;
                    FindObjectOfType<SimpleControllerGameplay>().rotationLerp = 0;
                    check = false;
                }
                break;

            case 8:
                if (check)
                {
                    tutorial1.SetActive(false);
                    tutorial2.SetActive(false);
                    tutorial3.SetActive(false);
                    tutorial4.SetActive(false);
                    tutorial5.SetActive(false);
                    tutorial6.SetActive(true);
                    teamScore.SetActive(false);
                    Invoke(nameof(IncrementStage), 3);

                    check = false;
                }
                break;

            case 9:
                if (check)
                {
                    tutorial1.SetActive(false);
                    tutorial2.SetActive(false);
                    tutorial3.SetActive(false);
                    tutorial4.SetActive(false);
                    tutorial5.SetActive(false);
                    tutorial6.SetActive(false);
                    tutorial7.SetActive(true);
                    check = false;

                    // Selecting done gives the menu button focus for the last stage.
                    EventSystem.current.SetSelectedGameObject(done);
                }
                break;

        }
    }

    /// <summary>
    /// Called only through Invoke here, and check is cleared in the same step, so each stage
    /// schedules it once.
    /// </summary>
    public void IncrementStage()
    {
        stage++;
        check = true;
    }

    public void GoToMenu(InputAction.CallbackContext context)
    {
        // Reacts only in the performed phase, so one press triggers it once.
        if (context.performed)
        {
            // Does nothing before the final stage.
            if (stage == 9)
            {
                done.GetComponent<Button>().onClick.Invoke();

                SceneManager.LoadScene(0);
                // Resets the stage after the scene load is requested.
                stage = 0;
            }
        }
    }
}
