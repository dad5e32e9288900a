/*
 * Runs the on-screen cursor. While both triggers are held it shows closeHand, and a touched piece
 * that is not placed is grabbed: its Rotation and Movement are enabled, its first child is shown
 * and it is marked selected. Releasing either trigger plays the Drop clip and undoes these steps
 * through Disable. MoveVelocity and RotationVelocity are shared multipliers that Movement and
 * Rotation read and that the pause buttons and the timer set to 0 or 1.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class DragAndDrop : MonoBehaviour
{
    public float MoveVelocity = 1f;
    public float RotationVelocity = 1f;
    public AudioClip Drag;
    public AudioClip Drop;
    public float VolumeDrag = 1f;
    public float VolumeDrop = 1f;
    private BoxCollider bc;
    private Rigidbody rb;
    private SpriteRenderer sp;
    [SerializeField]
    private Sprite closeHand, openHand;

    /// <summary>
    /// held keeps the grabbed collider, so the release acts on that piece even if the current
    /// contact is a different one.
    /// </summary>
    private bool take;
    private Collider held;

    private void Awake()
    {
        // Nasconde il cursore
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = false;

        bc = GetComponent<BoxCollider>();
        // A trigger collider together with a Rigidbody makes OnTriggerStay fire every physics step
        // while the cursor overlaps a piece.
        bc.isTrigger = true;

        rb = GetComponent<Rigidbody>();
        rb.useGravity = false;

        sp = GetComponent<SpriteRenderer>();
    }

    

    private void OnTriggerStay(Collider other)
    {
        float lt = Input.GetAxis("Left Trigger");
        float rt = Input.GetAxis("Right Trigger");

        if (lt != 0 && rt != 0 && !take)
        {
            // A placed piece is never grabbed; pressing on it runs Disable again instead.
            if (!other.transform.GetComponentInParent<PieceController>().isPlaced)
            {
                take = true;
                held = other;
                other.gameObject.GetComponent<Rotation>().enabled = true;
                other.gameObject.GetComponentInParent<Movement>().enabled = true;
                other.transform.GetChild(0).gameObject.SetActive(true);
                other.transform.GetComponentInParent<PieceController>().isSelected = true;
                other.gameObject.GetComponent<AudioSource>().PlayOneShot(Drag,VolumeDrag);
            }
            else
            {
                Debug.Log("Disable");
                Disable(other);
            }


        }
        else
        {
            // Reached only when no grab starts; a drop needs one trigger back at zero, so keeping
            // both pressed keeps the piece.
            if (lt == 0 || rt == 0)
            {
                if (take)
                {
                    held.gameObject.GetComponent<AudioSource>().PlayOneShot(Drop,VolumeDrop);
                    Disable(held);
                }

            }
        }
    }

    private void Update()
    {
        float lt = Input.GetAxis("Left Trigger");
        float rt = Input.GetAxis("Right Trigger");

        if (lt != 0 && rt != 0)
        {
            sp.sprite = closeHand;
        }
        else
        {
            sp.sprite = openHand;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        }

    }

    /// <summary>
    /// Undoes every step of a grab in the same order; a piece left enabled would keep responding
    /// to stick input.
    /// </summary>
    private void Disable(Collider other)
    {
        take = false;
        other.gameObject.GetComponent<Rotation>().enabled = false;
        other.gameObject.GetComponentInParent<Movement>().enabled = false;
        other.transform.GetChild(0).gameObject.SetActive(false);
        other.transform.GetComponentInParent<PieceController>().isSelected = false;
    }
}
