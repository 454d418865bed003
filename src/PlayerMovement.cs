/*
 * Drives the player: any key starts a 2-unit climb, touching a Line scores and parents the player
 * to it, and leaving the ±3.5 band or hitting an Obstacle ends the run through GameManager and
 * UIManager.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float MovementSpeed;
    private Vector3 TargetPosition;

    public float MovePlayerOnLine;

    //This script is also for Scorr system
    private int score;
    private int bestScore;

    private bool isMove;
    private bool isDie;


    private void Awake()
    {
        TargetPosition = transform.position;
        isDie = false;
        bestScore = PlayerPrefs.GetInt("BestScore", 0);
    }

    void Update()
    {

        // isDie stops a second death being handled after an obstacle hit already ended the run.
        if (transform.position.x < -3.5f || transform.position.x > 3.5f)
        {
            if (isDie)
            {
                return;
            }

            isDie = true;
            GameManager.Instance.ShowGameoverParticle(transform.position);
            Destroy(gameObject);
            UIManager.Instance.Gameover();
        }

        // isMove stays true after reaching the target until MovePlayer clears it, so input is
        // ignored until a line is touched.
        if (isMove)
        {
            transform.position = Vector3.MoveTowards(transform.position, TargetPosition, MovementSpeed * Time.deltaTime);

        }

        else if (Input.anyKeyDown && !isMove)
        {
            isMove = true;
            AudioManager.Instance.JumpSound.Play();
            TargetPosition = new Vector3(transform.position.x, transform.position.y + 2f, transform.position.z);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Line")
        {
            // Clears isMove after MovePlayerOnLine seconds, re-enabling input.
            Invoke("MovePlayer", MovePlayerOnLine);

            // Score system
            score++;
            UIManager.Instance.UpdateScore(score);

            // Saving best score
            if (bestScore < score)
            {
                // Saved at every new record, so UIManager and the menu read the updated value.
                bestScore = score;
                PlayerPrefs.SetInt("BestScore", bestScore);
            }
            // Player moving with line
            gameObject.transform.parent = collision.transform;

            GameManager.Instance.ShowScoreParticle(transform.position);
        }

        if (collision.tag == "Obstacle")
        {
            isDie = true;
            GameManager.Instance.ShowGameoverParticle(transform.position);
            Destroy(gameObject);
            UIManager.Instance.Gameover();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Line")
        {
            // Parenting in OnTriggerEnter2D lets the player ride the moving line; leaving it
            // detaches the player.
            gameObject.transform.parent = null;
        }
    }

    private void MovePlayer()
    {
        isMove = false;
    }
}
