// Unity's part: lays out the scene, runs frames, reports triggers and animation events.
using UnityEngine;
using UnityEngine.UI;
using static System.Console;

// Clears the scene list, the pending Invokes and coroutines, and the clock. Every GameObject adds
// itself to the scene when it is constructed, so this has to run before any object is built.
Engine.LoadEmptyScene();
GameObject controller = new GameObject("GameController") { tag = "GameController" };
PickableController pickables = controller.AddComponent<PickableController>();
// The chained assignment makes one Text component both the PointsController's pointsText and the
// local score, so score.text later reads whatever UpdateGUI wrote.
Text score = controller.AddComponent<PointsController>().pointsText = controller.AddComponent<Text>();
GameObject player = new GameObject("Player") { tag = "Player" };
player.AddComponent<PlayerController>();
GameObject picker = new GameObject("Picker"), enemyPicker = new GameObject("EnemyPicker");
// With the player as parent, the picker's position is the player's position plus its local offset,
// so it moves with the player.
picker.transform.parent = player.transform;
Target nest = new GameObject("PlayerNest").AddComponent<Target>(), enemyNest = new GameObject("EnemyNest").AddComponent<Target>();
nest.isPlayerNest = true;
Collider[] stones = new Collider[4];
for (int i = 0; i < stones.Length; i++)
{
    // The Pickable tag is what PickableController.Start searches for on the first frame. Values
    // run from 1 to 4, so Stone0 is worth 1 and Stone3 is worth 4.
    stones[i] = new GameObject("Stone" + i) { tag = "Pickable" }.AddComponent<Collider>();
    stones[i].gameObject.AddComponent<Pickable>().value = i + 1;
}
GameObject water = new GameObject("Water"), spawnPoint = new GameObject("SpawnPoint");
AudioController audio = water.AddComponent<AudioController>();
spawnPoint.transform.position = new Vector3(4, 0, 4);
// spawnPoint is a non-public field, set by reflection under its exact name. If the field were
// renamed, GetField would return null and SetValue would throw.
Engine.SetSerializedField(water.AddComponent<Water_Respawn>(), "spawnPoint", spawnPoint);
CameraMovement camera = new GameObject("Camera").AddComponent<CameraMovement>();
camera.transform.position = new Vector3(0, 10, -10);
Engine.SetSerializedField(camera, "target", player);
Speechbubble bubble = new GameObject("Speechbubble").AddComponent<Speechbubble>();
bubble.speed = 2;
bubble.moodImages = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
bubble.moodImage = new GameObject("MoodImage");
bubble.moodImage.AddComponent<SpriteRenderer>();
bubble.iconHolder = new GameObject("IconHolder");
SnowWhirl snow = new GameObject("SnowWhirl").AddComponent<SnowWhirl>();
snow.walkParticles = new GameObject("WalkParticles") { tag = "Particles" }.AddComponent<ParticleSystem>();

void Frames(int count)
{
    for (int i = 0; i < count; i++)
    {
        // Each frame advances Time.time by 0.125 s, so Frames(32) spans 4 s and Frames(4) spans
        // 0.5 s.
        Engine.RunFrame(0.125f);
    }
}

void Carry(int stone, GameObject carrier, Target into, string trigger)
{
    // This is set before the trigger message so the nest can copy the carrier into
    // belongsToPlayer. Stone1 is carried by enemyPicker, which is not parented to the player.
    stones[stone].GetComponent<Pickable>().lastCarriedBy = carrier;
    // SendMessage calls the method named by trigger on every MonoBehaviour of the nest's object,
    // passing the stone's collider.
    into.gameObject.SendMessage(trigger, stones[stone]);
    // The score text holds one figure per line; replacing the line breaks with commas keeps each
    // report on one console line.
    WriteLine($"Stone{stone} {trigger} {into.gameObject.name}: {score.text.Replace("\n", ", ")}");
}

// The first frame runs every Start, so the four stones are collected before any of them is
// carried.
Frames(1);
Carry(0, picker, nest, "OnTriggerEnter");
Carry(2, picker, nest, "OnTriggerEnter");
Carry(1, enemyPicker, enemyNest, "OnTriggerEnter");
Carry(0, picker, nest, "OnTriggerExit");
WriteLine($"Player's nest: {nest.GetPoints()} points, most valuable stone {nest.GetMostValuableStone().value}");
water.SendMessage("OnTriggerEnter", stones[3]);
WriteLine("Stones out of nests after one fell into the water: " + pickables.Length());
// The player only gets a Collider here, because the water's trigger is sent a collider, not a
// GameObject.
water.SendMessage("OnTriggerEnter", player.AddComponent<Collider>());
WriteLine("Player after the water: " + player.transform.position);
for (int i = 0; i < 3; i++)
{
    // Running one frame before each print shows how the camera position changes frame by frame.
    Frames(1);
    WriteLine("Camera: " + camera.transform.position);
}
bubble.SetMood("Love");
WriteLine("Mood icon shown: " + bubble.iconHolder.activeSelf);
// 32 frames of 0.125 s add up to 4 s.
Frames(32);
WriteLine("Mood icon shown 4 s later: " + bubble.iconHolder.activeSelf);
snow.DrawWalkParticles();
snow.DrawSnowWhirl();
Frames(4);
// WalkParticles itself is tagged too.
WriteLine("Particle copies left 0.5 s later: " + (GameObject.FindGameObjectsWithTag("Particles").Length - 1));
audio.PlayFootstepSound();
