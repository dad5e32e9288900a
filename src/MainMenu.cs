using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public Button play;

    public KeyCode back;

    public GameObject controller;

    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = false;
        play.Select();

    }

    // Update is called once per frame
    void Update()
    {
        Back();
    }

    public void Play()
    {
        SceneManager.LoadScene(1);
    }

    public void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Checked every frame, so holding the key keeps the controller object hidden rather than
    /// toggling it.
    /// </summary>
    public void Back()
    {
        if (Input.GetKey(back))
        {
            controller.SetActive(false);
        }
    }

}
