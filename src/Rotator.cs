using UnityEngine;

public class Rotator : MonoBehaviour
{
    public float RotationSpeed;
    // Update is called once per frame
    void Update()
    {
        // Spins around z at RotationSpeed degrees per second, independent of frame rate.
        transform.Rotate(0, 0, RotationSpeed * Time.deltaTime);
    }
}
