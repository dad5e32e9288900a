using UnityEngine;

public class Movement : MonoBehaviour
{
    private DragAndDrop gameManager;
    private void Awake()
    {
        gameManager = FindObjectOfType<DragAndDrop>();
    }

    // Update is called once per frame
    void Update()
    {
        // Speed comes from the shared DragAndDrop, so setting MoveVelocity to 0 freezes every
        // moving piece at once.
        float moveHorizontal = Input.GetAxis("Horizontal")* gameManager.MoveVelocity;
        float moveVertical = Input.GetAxis("Vertical") * gameManager.MoveVelocity;

        //Delta time
        moveHorizontal *= Time.deltaTime;
        moveVertical *= Time.deltaTime;

        //Funzione per la borders
        Vector3 point = new Vector3(moveHorizontal, moveVertical,0);
        Vector3 newPosition = transform.position + point;
        Vector3 viewpos = Camera.main.WorldToViewportPoint(newPosition);// prende la prosizione in coordinate base al mondo del main camera
        // The move is applied only if the new position stays strictly inside the viewport; a step
        // that would leave it is dropped whole, not clamped.
        if (viewpos.x > 0 && viewpos.x < 1 && viewpos.y > 0 && viewpos.y < 1)
            transform.Translate(moveHorizontal, moveVertical, 0);

    }
}
