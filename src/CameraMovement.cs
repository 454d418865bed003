/*
 * Smoothly follows the player upward only, keeping x at 0 and z at -10; it never moves down and
 * stops once the player is destroyed.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public GameObject Player;
    public Vector3 Offset;

    private Vector3 Velocity;
    public float SmoothTime;

    private void LateUpdate()
    {
        if (Player == null)
        {
            return;
        }

        Vector3 Pos = Player.transform.position + Offset;
        Pos.x = 0;
        Pos.z = -10;

        if (Player.transform.position.y > transform.position.y)
        {
            transform.position = Vector3.SmoothDamp(transform.position, Pos, ref Velocity, SmoothTime);
        }
    }
}
