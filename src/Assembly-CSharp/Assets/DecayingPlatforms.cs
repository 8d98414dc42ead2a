/*
 * Removes one random child platform every two seconds while more than twenty remain and the game
 * is not over, and sets hasWon once fewer than twenty children are left. SpawnManager reads hasWon
 * to stop spawning hazards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DecayingPlatforms : MonoBehaviour
{
    public bool hasWon;
    private float winCondition = 20f;

    private PlayerMovement playerMovementScript;
    private Vector3 _originalPosition;

    private void Awake()
    {

        playerMovementScript = GameObject.Find("SpawnManager").GetComponent<SpawnManager>().player.GetComponent<PlayerMovement>();
        _originalPosition = transform.position;
    }
    void Start()
    {
        StartCoroutine(PlatformDecayCountdownRoutine());

    }
    private void Update()
    {
        if (transform.childCount < winCondition)
        {
            hasWon = true;
        }
    }
    /// <summary>
    /// The loop condition is checked before each two-second wait, so a child is still destroyed
    /// after a wait during which gameOver was set.
    /// </summary>
    IEnumerator PlatformDecayCountdownRoutine()
    {
        while (transform.childCount > winCondition && playerMovementScript.gameOver == false)
        {
            yield return new WaitForSeconds(2);
            Destroy(transform.GetChild(Random.Range(0, transform.childCount)).gameObject);
        }
    }
}
