/*
 * Turns its own object about the z axis from the Rotation axis, scaled by the shared
 * RotationVelocity and frame time; DragAndDrop switches it on when a piece is grabbed and off in
 * Disable.
 */
using UnityEngine;


[RequireComponent(typeof(Rigidbody))]
[RequireComponent (typeof(BoxCollider))]
public class Rotation : MonoBehaviour
{
    private Rigidbody rb;
    private BoxCollider bc;

    private DragAndDrop gameManager;

    private void Awake()
    {
        gameManager = FindObjectOfType<DragAndDrop>();

        rb = GetComponent<Rigidbody>();
        rb.useGravity = false;
    }

    // Update is called once per frame
    void Update()
    {
        float rotation = Input.GetAxis("Rotation")* gameManager.RotationVelocity;

        // Delta time
        rotation *= Time.deltaTime;

        transform.Rotate(0, 0, -rotation);
    }
}
