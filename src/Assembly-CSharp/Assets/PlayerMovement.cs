/*
 * Drives the player: the horizontal axis moves the transform directly, Space or W jumps with a
 * physics force while grounded, and holding Left Control or S crouches. Landing on a
 * Platforms-tagged object restores the grounded state. Touching CircleofDoom or falling below y -4
 * deactivates the player and sets gameOver, which DecayingPlatforms and SpawnManager read. Each
 * ChangeSpriteAndCollider call leaves exactly one of three colliders enabled, matching the sprite
 * shown.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public Rigidbody2D playerRb2D;

    private float speed = 2.5f;
    private bool isOnGround = true;
    private float jumpForce = 450;
    private float gravityModifier = 6f;
    private float horizontalInput;
    private float bottomBound = -4;
    private bool isCrouching;

    public bool gameOver;

    public Sprite jumpingSprite;
    public Sprite idlingSprite;
    public Sprite crouchingSprite;
    public SpriteRenderer spriteRenderer;

    [SerializeField] BoxCollider2D crouchingCollider;
    [SerializeField] BoxCollider2D idlingCollider;
    [SerializeField] BoxCollider2D jumpingCollider;

    void Start()
    {
        playerRb2D = GetComponent<Rigidbody2D>();
        Physics.gravity *= gravityModifier;
    }
    void Update()
    {
        horizontalInput = Input.GetAxis("Horizontal");
        // GetAxis returns -1 to 1, so top sideways speed is 2.5 units per second.
        transform.Translate(Vector3.right * horizontalInput * Time.deltaTime * speed);
        if (isOnGround)
        {
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.W))
            {
                playerRb2D.AddForce(Vector3.up * jumpForce);
                spriteRenderer.sprite = jumpingSprite;
                // Cleared so repeated presses cannot stack jumps; only a Platforms collision sets
                // it again.
                isOnGround = false;
            }
            // While the key is held, crouch is re-applied every frame because
            // ChangeSpriteAndCollider clears isCrouching after using it.
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.S))
            {
                isCrouching = true;
                ChangeSpriteAndCollider();
            }
            else if (Input.GetKeyUp(KeyCode.LeftControl) || Input.GetKeyUp(KeyCode.S))
            {
                // On release isCrouching is already false, so this call restores the idle sprite
                // and collider.
                ChangeSpriteAndCollider();
            }
        }
        // Falling off the bottom ends the game the same way as hitting the CircleofDoom.
        if (transform.position.y < bottomBound)
        {
            gameObject.SetActive(false);
            gameOver = true;
            Debug.Log("Game Over!");
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Platforms"))
        {
            isOnGround = true;
            ChangeSpriteAndCollider();
        }
        else if (collision.gameObject.CompareTag("CircleofDoom"))
        {
            gameOver = true;
            Debug.Log("Game Over!");
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Chooses idle or jumping from isOnGround, then lets a pending crouch override both; the
    /// crouch flag is consumed, so it lasts one call unless set again.
    /// </summary>
    private void ChangeSpriteAndCollider()
    {
        if (isOnGround)
        {
            spriteRenderer.sprite = idlingSprite;
            jumpingCollider.enabled = false;
            idlingCollider.enabled = true;
            crouchingCollider.enabled = false;
        }
        else
        {
            spriteRenderer.sprite = jumpingSprite;
            idlingCollider.enabled = false;
            jumpingCollider.enabled = true;
            crouchingCollider.enabled = false;
        }
        if (isCrouching)
        {
            spriteRenderer.sprite = crouchingSprite;
            jumpingCollider.enabled = false;
            idlingCollider.enabled = false;
            crouchingCollider.enabled = true;
            isCrouching = false;
        }

    }
}
