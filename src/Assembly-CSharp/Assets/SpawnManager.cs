/*
 * Spawns hazards at the player's height on a repeating timer and restarts the level when R is
 * pressed. Start caches the player and platform start positions and the PlayerMovement and
 * DecayingPlatforms scripts; a spawn is skipped once gameOver or hasWon is set. ResetGame swaps in
 * a fresh platform prefab at the cached position and returns the player, so spawning resumes on
 * the next tick.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    public GameObject objectToSpawn;
    public GameObject objectToDestroy;
    public GameObject player;

    private float startDelay = 5;
    private float spawnInterval = 1;
    private Vector3 playerStartPosition;
    private PlayerMovement playerMovementScript;
    private DecayingPlatforms decayingPlatformsScript;
    private Vector3 platformPosition;
    [SerializeField]
    private GameObject platformPrefab;
    private GameObject platform;


    void Start()
    {
        platform = GameObject.Find("Platform");
        playerStartPosition = player.transform.position;
        platformPosition = platform.transform.position;
        // Invoked by name string, so SpawnCircleofDeath must keep this exact name; the first call
        // comes after 5 seconds, then every second.
        InvokeRepeating("SpawnCircleofDeath", startDelay, spawnInterval);
        playerMovementScript = GameObject.Find("Player").GetComponent<PlayerMovement>();
        decayingPlatformsScript = GameObject.Find("Platform").GetComponent<DecayingPlatforms>();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            ResetGame();
        }
    }
    private void SpawnCircleofDeath()
    {
        if (playerMovementScript.gameOver == false && decayingPlatformsScript.hasWon == false)
        {
            var yCord = player.transform.position.y;
            GameObject spawnedObject = Instantiate(objectToSpawn);
            // Placed at x 14, level with the player's current height.
            Vector3 spawnPos = new Vector2(14, yCord);
            spawnedObject.transform.position = spawnPos;
            spawnInterval = 1.5f;
        }

    }
    public void ResetGame()
    {
        playerMovementScript.gameOver = false;
        Destroy(platform);
        // Destroyed children are gone, so a new prefab copy replaces the platform and the cached
        // script is refreshed to read hasWon from the new instance.
        platform = Instantiate(platformPrefab);
        decayingPlatformsScript = platform.GetComponent<DecayingPlatforms>();
        platform.transform.position = platformPosition;
        player.transform.position = playerStartPosition;
        player.SetActive(true);
        spawnInterval = 5f;
    }
}
