/*
 * Counts the scene objects tagged "pice" once in Awake, adding that count to whatever pieceses
 * starts at.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextLevel : MonoBehaviour
{
    public int pieceses = 0;
    private GameObject[] elements;

    private void Awake()
    {
        elements = GameObject.FindGameObjectsWithTag("pice");

        foreach (GameObject obj in elements)
        {
            pieceses++;
        }
        
    }

}
