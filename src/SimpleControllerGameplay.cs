using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

public class SimpleControllerGameplay : MonoBehaviour
{
    public int playerIndex;
    public bool canMove = true;
    public float rotationLerp = 10;
    public float defaultSpeed = 5;
    [HideInInspector] public float currentSpeed;
    [HideInInspector] public Animator anim;
    public TextMeshProUGUI statusText;

    private Vector2 moveInput;
    private PlayerScript playerScript;
    private SuperPowerController superPowerController;
    private GameManager gameManager;

    private void Awake()
    {
        anim = transform.GetChild(0).GetComponent<Animator>();
        playerScript = GetComponent<PlayerScript>();
        superPowerController = GetComponent<SuperPowerController>();
        currentSpeed = defaultSpeed;
    }

    private void Update()
    {
        if (!canMove)
        {
            return;
        }

        var direction = new Vector3(moveInput.x, 0, moveInput.y);
        anim.SetBool("isRunning", direction.magnitude > 0);
        if (direction.magnitude > 0)
        {
            transform.position += direction * currentSpeed * Time.deltaTime;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction), rotationLerp * Time.deltaTime);
        }
    }

    /// <summary>
    /// The GameManager is kept for the game-over menu.
    /// </summary>
    public void SetStatusTextToJoinedState(PlayerScript.Team team, GameManager gameManager)
    {
        this.gameManager = gameManager;
        statusText.SetText(team.ToString());
    }

    public void Move(InputAction.CallbackContext context)
    {
        moveInput = context.ReadValue<Vector2>();
    }

    public void Ready(InputAction.CallbackContext context)
    {
        if (context.performed)
        {
            playerScript.isReady = true;
            statusText.SetText("Ready");
        }
    }

    public void Pull(InputAction.CallbackContext context)
    {
        if (context.performed && canMove)
        {
            playerScript.TryToPull();
        }
    }

    public void Power(InputAction.CallbackContext context)
    {
        if (context.performed && canMove)
        {
            superPowerController.UsePower();
        }
    }

    /// <summary>
    /// The menu buttons work once GameManager.ActivateInput has opened the game-over menu.
    /// </summary>
    private bool IsMenuPressed(InputAction.CallbackContext context)
    {
        return context.performed && gameManager != null && gameManager.isInputActive;
    }

    public void Up(InputAction.CallbackContext context)
    {
        if (IsMenuPressed(context))
        {
            gameManager.MoveUp();
        }
    }

    public void Down(InputAction.CallbackContext context)
    {
        if (IsMenuPressed(context))
        {
            gameManager.MoveDown();
        }
    }

    public void Submit(InputAction.CallbackContext context)
    {
        if (IsMenuPressed(context))
        {
            gameManager.TriggerButton();
        }
    }
}
