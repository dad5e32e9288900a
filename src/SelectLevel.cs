/*
 * Builds the level-select screen: each completed level's button turns green, and the ombra image
 * gains 0.1 alpha per completed level. Once all six levels are done, ombraColor is shown. The
 * static completed array and base color survive scene loads, so each visit rebuilds the display
 * from them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectLevel : MonoBehaviour
{
    public Button level1;
    public Button level2;
    public Button level3;
    public Button level4;
    public Button level5;
    public Button level6;

    /// <summary>
    /// Static, so the flags outlive scene loads; the index is the level number minus one.
    /// </summary>
    public static bool[] completed = new bool[6];

    public Image ombra;

    public GameObject ombraColor;
    public static Color color;
    public static bool insert;
    private void Awake()
    {
        // insert lets only the first Awake while the app runs capture the ombra color, so color
        // holds that base on later visits.
        if(!insert)
        {
            color = ombra.color;
            insert = true;
        }
    }
    private void Start()
    {
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = false;
        level1.Select();
        // The base is kept aside because the blocks below use color as a running total.
        Color stored = color;

        if(completed[0])
        {
            var colors = level1.colors;
            colors.normalColor = Color.white;
            colors.selectedColor = Color.green;
            level1.colors = colors;
            // color carries the sum from level to level and is put back after the last, so every
            // visit starts from the base: alpha 0.2 with two levels done is 0.4 on each visit.
            ombra.color = new Color(color.r, color.g, color.b, color.a+0.1f);
            color = ombra.color;
        }
        // Each block adds to the previous result, so only the number of completed levels matters:
        // levels 1 and 4 done from a base alpha of 0.2 also give 0.4.
        if (completed[1])
        {
            var colors = level2.colors;
            colors.normalColor = Color.white;
            colors.selectedColor = Color.green;
            level2.colors = colors;
            ombra.color = new Color(color.r, color.g, color.b, color.a + 0.1f);
            color = ombra.color;
        }
        if (completed[2])
        {
            var colors = level3.colors;
            colors.normalColor = Color.white;
            colors.selectedColor = Color.green;
            level3.colors = colors;
            ombra.color = new Color(color.r, color.g, color.b, color.a + 0.1f);
            color = ombra.color;
        }
        if (completed[3])
        {
            var colors = level4.colors;
            colors.normalColor = Color.white;
            colors.selectedColor = Color.green;
            level4.colors = colors;
            ombra.color = new Color(color.r, color.g, color.b, color.a + 0.1f);
            color = ombra.color;
        }
        if (completed[4])
        {
            var colors = level5.colors;
            colors.normalColor = Color.white;
            colors.selectedColor = Color.green;
            level5.colors = colors;
            ombra.color = new Color(color.r, color.g, color.b, color.a + 0.1f);
            color = ombra.color;
        }
        if (completed[5])
        {
            var colors = level6.colors;
            colors.normalColor = Color.white;
            colors.selectedColor = Color.green;
            level6.colors = colors;
            ombra.color = new Color(color.r, color.g, color.b, color.a + 0.1f);
            color = ombra.color;
        }
        color = stored;

        if(Check())
        {
            ombraColor.SetActive(true);
        }
    }

    public bool Check()
    {
        // Starts true and any false entry clears it, so the result is true only when all six
        // levels are completed.
        bool ret = true;

        foreach(bool ch in completed)
        {
            if(ch == false)
            {
                ret = false;
            }
        }
        return ret;
    }

    /// <summary>
    /// The six buttons load build indices 2 through 7; index 1 is the scene the other handlers go
    /// back to.
    /// </summary>
    public void Level1()
    {
        SceneManager.LoadScene(2);
       
    }

    public void Level2()
    {
        SceneManager.LoadScene(3);
    }

    public void Level3()
    {
        SceneManager.LoadScene(4);
    }

    public void Level4()
    {
        SceneManager.LoadScene(5);
    }

    public void Level5()
    {
        SceneManager.LoadScene(6);
    }

    public void Level6()
    {
        SceneManager.LoadScene(7);
    }
}
