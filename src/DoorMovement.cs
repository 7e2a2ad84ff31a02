/*
 * Turns the door a quarter revolution (90 degrees) about Y with iTween. The sign of dir sets the
 * direction.
 */
using UnityEngine;

public class DoorMovement : MonoBehaviour
{
    public int dir = 1;

    public void OpenDoor()
    {
        iTween.RotateBy(gameObject, iTween.Hash("y", 0.25 * dir, "easeType", "easeInOutBack"));
    }
}
