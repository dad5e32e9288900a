/*
 * UI button handlers that pause, resume or reload play by setting Time.timeScale, the Timer's
 * isRunning flag and the two speed multipliers on the DragAndDrop object, which Movement and
 * Rotation read each frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AllBotton : MonoBehaviour
{
    private DragAndDrop manager;
    private Timer timer;
    // Start is called before the first frame update
    void Start()
    {
        manager = FindObjectOfType<DragAndDrop>();
        timer = FindObjectOfType<Timer>();
    }

    public void Pause()
    {
        Time.timeScale = 0;
        timer.isRunning = false;

        manager.MoveVelocity = 0;
        manager.RotationVelocity = 0;
    }

    public void Resume()
    {
        Time.timeScale = 1;
        timer.isRunning = true;

        manager.MoveVelocity = 1;
        manager.RotationVelocity = 1;
    }

    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        // Time.timeScale is static and outlives the scene load, so a restart made while paused
        // would otherwise open the new scene frozen.
        Time.timeScale = 1;
        timer.isRunning = true;

        manager.MoveVelocity = 1;
        manager.RotationVelocity = 1;
    }

    public void NextLevel()
    {
        SceneManager.LoadScene(1);
    }
}
