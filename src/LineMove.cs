/*
 * Scrolls a line sideways and wraps it to the opposite side once it leaves the ±5.6 band.
 */
using UnityEngine;

public class LineMove : MonoBehaviour
{
    public float MovementSpeed;

    //Side
    public bool isMoveLeft;
    public bool isMoveRight;
    public float MaxValue;

    private void FixedUpdate()
    {
        if (isMoveLeft)
        {
            // Wrapping: left movers past -5.6 restart at x = MaxValue, right movers at 5.6 or more
            // at x = -MaxValue.
            if (transform.position.x < -5.6f)
            {
                transform.position = new Vector2(MaxValue, transform.position.y);
            }
            transform.Translate(Vector2.left * MovementSpeed * Time.deltaTime);
        }

        if (isMoveRight)
        {
            if (transform.position.x >= 5.6f)
            {
                transform.position = new Vector2(-MaxValue, transform.position.y);
            }
            transform.Translate(Vector2.right * MovementSpeed * Time.deltaTime);
        }
    }
}
