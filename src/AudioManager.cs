using UnityEngine;

/// <summary>
/// Persistent singleton holding the music, jump and death sources that other scripts reach through
/// Instance.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance { get; set; }   // Singleton
    public AudioSource BackgroundMusic;     // Music
    public AudioSource JumpSound;           // Sound on Jump Button Click
    public AudioSource DeadSound;           // Sound on load Gameover Panel

    private void Awake()
    {
        // This also runs on duplicate copies before they are destroyed, so the cap is the same
        // either way.
        Application.targetFrameRate = 60;
        DontDestroyOnLoad(this);            //Don't Destroy Audio


        if (Instance == null)               //Singleton
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
