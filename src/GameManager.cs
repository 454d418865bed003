/*
 * Scene-level holder of the death and score particle prefabs, spawned at a given position by
 * player events; Awake overwrites Instance without a duplicate check or persistence.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; set; }

    [Header("Particles")]
    public GameObject DeadParticle;
    public GameObject ScoreParticle;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowGameoverParticle(Vector3 Position)
    {
        Instantiate(DeadParticle, Position, Quaternion.identity);
    }

    public void ShowScoreParticle(Vector3 Position)
    {
        Instantiate(ScoreParticle, Position, Quaternion.identity);
    }
}
