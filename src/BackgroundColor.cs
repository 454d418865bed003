/*
 * Slowly blends a sprite's color between random palette entries: a repeating timer advances the
 * blend factor, FixedUpdate applies it, and each finished blend starts a new one.
 */
using UnityEngine;

public class BackgroundColor : MonoBehaviour
{
    public static BackgroundColor Instane;
    public Color[] Colors;

    private SpriteRenderer background;

    public float ColorChangingTime;
    private int Color1;
    private int Color2;
    private void Awake()
    {

    }
    void Start()
    {
        background = GetComponent<SpriteRenderer>();

        Color2 = Random.Range(0, Colors.Length);
        Color1 = Random.Range(0, Colors.Length);

        // Each call adds 0.009, so the factor passes 1 after 112 calls, about 11 seconds per
        // blend.
        InvokeRepeating("ColorChnage", 0f, 0.1f);
    }

    void FixedUpdate()
    {
        background.color = Color.Lerp(Colors[Color1], Colors[Color2], ColorChangingTime);
    }

    public void ColorChnage()
    {
        if (ColorChangingTime > 1)
        {
            ColorChangingTime = 0;
            Color1 = Color2;
            Color2 = Random.Range(0, Colors.Length);
        }
        else
        {
            ColorChangingTime += 0.009f;
        }
    }
}
