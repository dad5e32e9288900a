using UnityEngine;
using UnityEngine.SceneManagement;

public class PieceController : MonoBehaviour
{
    public bool isSelected;
    public bool isPlaced;

    // The piece's place in the silhouette.
    public Transform target;

    private NextLevel level;
    private Timer timer;

    void Start()
    {
        level = FindObjectOfType<NextLevel>();
        timer = FindObjectOfType<Timer>();
    }

    // Update is called once per frame
    void Update()
    {
        // A piece dropped near its place, at nearly its angle, snaps there and stays placed.
        if (isSelected || isPlaced)
            return;

        if (Vector3.Distance(transform.position, target.position) < 0.25f &&
            Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.z, target.eulerAngles.z)) < 5f)
        {
            transform.position = target.position;
            transform.eulerAngles = target.eulerAngles;
            isPlaced = true;

            level.pieceses--;
            if (level.pieceses == 0)
            {
                // Level N is build index N+1; index i matches button level(i+1).
                SelectLevel.completed[SceneManager.GetActiveScene().buildIndex - 2] = true;
                timer.isRunning = false;
            }
        }
    }
}
