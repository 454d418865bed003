/*
 * Spawns a half-second RespawnBall copy at its position every StartTimeBtwSpawn seconds, forming a
 * trail.
 */
using UnityEngine;

public class EchoEffect : MonoBehaviour
{
    private float TimeBtwSpawn;
    public float StartTimeBtwSpawn;
    public GameObject RespawnBall;

    // Update is called once per frame
    void Update()
    {
        // The timer starts at 0, so the first copy spawns on the first frame.
        if (TimeBtwSpawn <= 0)
        {
            GameObject Respawn = Instantiate(RespawnBall, transform.position, Quaternion.identity);
            Respawn.transform.parent = GameObject.Find("EchoParticle").transform;
            Destroy(Respawn,0.5f);

            TimeBtwSpawn = StartTimeBtwSpawn;
        }
        else
        {
            TimeBtwSpawn -= Time.deltaTime;
        }
    }
}
