/*
 * Counts down a minutes-and-seconds clock while isRunning is set. At zero it freezes the pieces by
 * zeroing the DragAndDrop speeds, shows the lose object and plays the lose clip once. After that,
 * the Next key loads build index 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Timer : MonoBehaviour
{
    [SerializeField]
    private Text SecondTimerGame;

    [SerializeField]
    private Text MinutTimeGame;

    public float secondTime = 59;

    public float minutTime = 1;

    public bool isRunning = true;

    private DragAndDrop manager;

    public GameObject lose;
    public AudioClip LoseSound;
    public float Volume = 1f;
    private bool sounded;
    private AudioSource sound;

    public KeyCode Next;

    private bool timeUp;

    void Start()
    {
        manager = FindObjectOfType<DragAndDrop>();
        sound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
       if(isRunning)
       {
            secondTime -= 1*Time.deltaTime;
            // The format prints the colon and the space as literals and rounds to two digits, so
            // 7.6 seconds shows as ": 08".
            SecondTimerGame.text = secondTime.ToString(": 00");
            if(secondTime <= 0)
            {
                // Each minute refills seconds to 59. From the defaults, about 59 seconds pass,
                // minutTime drops to 0 and seconds reset, and about 59 more end the game.
                if(minutTime > 0)
                {
                    minutTime--;
                    MinutTimeGame.text = minutTime.ToString();
                    secondTime = 59;
                }
                else
                {
                    minutTime = 0;
                    secondTime = 0;
                }
            }
        }

        if (timeUp && Input.GetKey(Next))
        {
            SceneManager.LoadScene(1);
        }

        CheckLose();
    }

    private void CheckLose()
    {
        if (minutTime <= 0 && secondTime <= 0)
        {
            isRunning = false;
            manager.MoveVelocity = 0;
            manager.RotationVelocity = 0;
            timeUp = true;
            lose.SetActive(true);
            if (!sounded)
            {
                sound.PlayOneShot(LoseSound, Volume);
                sounded = true;
            }
        }
    }
   
}
