/*
 * Builds the player, a spawn manager, one loaded platform and a background, then drives frames
 * from standard input. The circle and the platform handed to the spawner are never loaded
 * themselves, so only copies of them can enter Scene.objects. GameObject.Find returns the first
 * active "Platform" in Scene.objects, and the loaded platform comes before any copies.
 */
#:project ../src/Assembly-CSharp/Assembly-CSharp.csproj
// Does Unity's part: builds the scene, then for each line "KEYS FRAMES" of standard input runs the frames and prints the state.
using System.Reflection;
using UnityEngine;

int tiles = args.Length > 0 ? int.Parse(args[0]) : 30;
var player = new GameObject("Player");
player.AddComponent<Rigidbody2D>();
var spriteRenderer = player.AddComponent<SpriteRenderer>();
var movement = player.AddComponent<PlayerMovement>();
movement.spriteRenderer = spriteRenderer;
// As Unity fills the fields from the scene.
foreach (var field in typeof(PlayerMovement).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
    if (field.FieldType == typeof(Sprite)) field.SetValue(movement, new Sprite(field.Name));
    else if (field.FieldType == typeof(BoxCollider2D)) field.SetValue(movement, player.AddComponent<BoxCollider2D>());

GameObject Platform()
{
    var platform = new GameObject("Platform");
    platform.AddComponent<DecayingPlatforms>();
    for (int i = 0; i < tiles; i++)
    {
        var tile = new GameObject("Tile", "Platforms");
        tile.AddComponent<BoxCollider2D>();
        // tiles / 2 is integer division, so 30 tiles span x = -15 to 14, and 5 tiles span -2 to 2.
        tile.transform.position = new Vector3(i - tiles / 2, -1);
        platform.transform.children.Add(tile.transform);
    }
    return platform;
}
var circle = new GameObject("CircleofDoom", "CircleofDoom");
circle.AddComponent<MoveLeft>();
circle.AddComponent<BoxCollider2D>();
var spawnManager = new GameObject("SpawnManager");
var spawner = spawnManager.AddComponent<SpawnManager>();
spawner.player = player;
spawner.objectToSpawn = circle;
// platformPrefab is private, so it is set by reflection, and it gets its own Platform() apart from
// the one passed to Scene.Load.
typeof(SpawnManager).GetField("platformPrefab", BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(spawner, Platform());
var background = new GameObject("Background");
background.AddComponent<MoveUp>();
Scene.Load(player, spawnManager, Platform(), background);

while (Console.ReadLine() is { } line)
{
    var parts = line.Split(' ');
    // A line such as "D+Space 10" holds D and Space for ten frames, and "-" holds nothing.
    // GetKeyDown sees a key only on the batch's first frame, and never if the previous batch held
    // that key too.
    KeyCode[] keys = parts[0] == "-" ? [] : [.. parts[0].Split('+').Select(Enum.Parse<KeyCode>)];
    for (int i = int.Parse(parts[1]); i > 0; i--) Scene.Frame(keys);
    var (p, platform) = (player.transform.position, GameObject.Find("Platform"));
    Console.WriteLine(FormattableString.Invariant($"player=({p.x:F2}, {p.y:F2}) sprite={spriteRenderer.sprite?.name} gameOver={movement.gameOver} tiles={platform.transform.childCount} won={platform.GetComponent<DecayingPlatforms>().hasWon} circles={Scene.objects.Count(o => o.CompareTag("CircleofDoom"))} background={background.transform.position.y:F2}"));
}
