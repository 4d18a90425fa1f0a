/*
 * Each test starts from a fresh scene built in the constructor: a controller with
 * PickableController, PointsController and its Text, a player with a child picker, and a player
 * nest. The tests then drive the game scripts by sending trigger messages and running frames. They
 * check the score text, stone state, positions and the FMOD one-shots recorded in
 * RuntimeManager.played. The scene and that list are static and shared, so the constructor clears
 * both. xUnit makes a new instance per test, so no state carries over.
 */
using System.Linq;
using FMODUnity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so the tests run one at a time on the static engine stand-in.
public class GameTests
{
    private readonly PickableController pickables;
    private readonly Text score;
    private readonly GameObject player;
    private readonly GameObject picker;
    private readonly Target nest;

    public GameTests()
    {
        Engine.LoadEmptyScene();
        RuntimeManager.played.Clear();
        GameObject controller = new GameObject("GameController") { tag = "GameController" };
        pickables = controller.AddComponent<PickableController>();
        // One Text serves as both pointsText and score, so assertions read exactly what UpdateGUI
        // wrote.
        score = controller.AddComponent<PointsController>().pointsText = controller.AddComponent<Text>();
        player = new GameObject("Player") { tag = "Player" };
        picker = new GameObject("Picker");
        picker.transform.parent = player.transform;
        nest = new GameObject("Nest").AddComponent<Target>();
        nest.isPlayerNest = true;
    }

    private static Collider Stone(int value, GameObject carrier)
    {
        GameObject stone = new GameObject("Stone") { tag = "Pickable" };
        stone.AddComponent<Pickable>().value = value;
        stone.GetComponent<Pickable>().lastCarriedBy = carrier;
        return stone.AddComponent<Collider>();
    }

    private static void Send(Target nest, string message, Collider stone) => nest.gameObject.SendMessage(message, stone);

    /// <summary>
    /// Keeps only the part after the last slash of each event path, so expectations name events
    /// without their folders.
    /// </summary>
    private static string[] Sounds() => RuntimeManager.played.Select(p => p.path.Split('/').Last()).ToArray();

    [Fact]
    public void StonesInNestsScoreOnceAndLeavingUndoesIt()
    {
        Target enemyNest = new GameObject("EnemyNest").AddComponent<Target>();
        Collider small = Stone(1, picker), special = Stone(3, picker), enemys = Stone(2, null), left = Stone(5, picker);
        // This first frame runs PickableController.Start, which collects the four Pickable-tagged
        // stones; a stone created after it would not be counted.
        Engine.RunFrame(0.02f);
        Send(nest, "OnTriggerEnter", small);
        // Repeating the enter is expected to score once: the player gets 1 + 3 = 4, not 5. Three
        // of the four stones end up in nests, so one is left.
        Send(nest, "OnTriggerEnter", small);
        Send(nest, "OnTriggerEnter", special);
        Send(enemyNest, "OnTriggerEnter", enemys);
        Assert.Same(picker, small.GetComponent<Pickable>().belongsToPlayer);
        Assert.True(small.GetComponent<Pickable>().isAtNest);
        Assert.Equal("Player: 4\nEnemies: 2\nStones left: 1", score.text);
        Assert.Equal(new[] { "Stone_Normal_Nest", "Stone_Special_Nest", "Stone_Enemy_Nest" }, Sounds());

        // Small leaving takes its 1 point back, giving 4 - 1 = 3. Left never entered, yet its exit
        // is still expected to raise the stones left from 1 to 2.
        Send(nest, "OnTriggerExit", small);
        Send(nest, "OnTriggerExit", left);
        Assert.False(small.GetComponent<Pickable>().isAtNest);
        Assert.Equal("Player: 3\nEnemies: 2\nStones left: 2", score.text);
    }

    [Fact]
    public void MostValuableStoneIsTheHighestAndEarliest()
    {
        Collider[] stones = { Stone(2, picker), Stone(5, picker), Stone(5, picker) };
        Engine.RunFrame(0.02f);
        // An empty nest is expected to report no most valuable stone rather than throw.
        Assert.Null(nest.GetMostValuableStone());
        stones.ToList().ForEach(s => Send(nest, "OnTriggerEnter", s));
        // Two stones tie at 5, and the earlier one, at index 1, is expected to win. The points are
        // 2 + 5 + 5 = 12.
        Assert.Same(stones[1].GetComponent<Pickable>(), nest.GetMostValuableStone());
        Assert.Equal(12, nest.GetPoints());
    }

    [Fact]
    public void WaterRespawnsThePlayerAndDropsStones()
    {
        GameObject water = new GameObject("Water"), spawn = new GameObject("Spawn");
        water.AddComponent<AudioController>();
        spawn.transform.position = new Vector3(1, 2, 3);
        // This quaternion has unit length, since 0.36 + 0.64 = 1, and differs from the player's
        // default rotation, so copying it shows.
        spawn.transform.rotation = new Quaternion(0, 0.6f, 0, 0.8f);
        Engine.SetSerializedField(water.AddComponent<Water_Respawn>(), "spawnPoint", spawn);
        player.AddComponent<PlayerController>();
        Collider stone = Stone(1, null);
        Engine.RunFrame(0.02f);
        water.SendMessage("OnTriggerEnter", player.AddComponent<Collider>());
        water.SendMessage("OnTriggerEnter", stone);
        Assert.Equal(spawn.transform.position, player.transform.position);
        Assert.Equal(spawn.transform.rotation, player.transform.rotation);
        // The one stone counted at Start is expected to be removed on falling in, taking the count
        // from 1 to 0. Each fall plays its own water sound.
        Assert.Equal(0, pickables.Length());
        Assert.Equal(new[] { "Fall_Into_Water", "Fall_Into_Water" }, Sounds());
    }

    [Fact]
    public void CameraClosesFivePercentOfTheGapWithItsOffset()
    {
        CameraMovement camera = new GameObject("Camera").AddComponent<CameraMovement>();
        camera.transform.position = new Vector3(0, 5, -10);
        Engine.SetSerializedField(camera, "target", picker);
        Engine.RunFrame(0.02f);
        picker.transform.position = new Vector3(10, 0, 0);
        // The gap is 10 on x, and the camera is expected to close 5% of it, going from 0 to 0.5.
        Engine.RunFrame(0.02f);
        Assert.Equal(0.5f, camera.transform.position.x, 4);

        camera.SetTarget(nest.gameObject);
        Engine.RunFrame(0.02f);
        // The new target sits at x 0, so the camera is expected to move 5% of the way back from
        // 0.5: 0.5 - 0.025 = 0.475.
        Assert.Equal(0.475f, camera.transform.position.x, 4);
    }

    [Fact]
    public void SpeechbubbleShowsAMoodForItsDisableTimeAndBobs()
    {
        Speechbubble bubble = new GameObject("Bubble").AddComponent<Speechbubble>();
        bubble.speed = 2;
        bubble.moodImages = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        bubble.moodImage = new GameObject("MoodImage");
        SpriteRenderer image = bubble.moodImage.AddComponent<SpriteRenderer>();
        bubble.iconHolder = new GameObject("IconHolder");
        Engine.RunFrame(0.25f);
        // A quarter second at speed 2 is expected to raise the bubble to 0.1 on y.
        Assert.Equal(0.1f, bubble.transform.localPosition.y, 4);
        bubble.setDisableTime(1);
        bubble.SetMood("Love");
        bubble.SetMood("Bored");
        Assert.Same(bubble.moodImages[2], image.sprite);
        // SetMood runs at time 0.25 with a 1 s disable time. The icon is expected to still show at
        // time 1.0 and to be hidden once the frame at 1.25 runs.
        Engine.RunFrame(0.75f);
        Assert.True(bubble.iconHolder.activeSelf);
        Engine.RunFrame(0.25f);
        Assert.False(bubble.iconHolder.activeSelf);
    }

    [Fact]
    public void SnowParticlesAreCopiedHereAndGoneAfterHalfASecond()
    {
        SnowWhirl snow = new GameObject("Snow").AddComponent<SnowWhirl>();
        snow.transform.position = new Vector3(1, 0, 2);
        snow.walkParticles = new GameObject("Walk") { tag = "Walk" }.AddComponent<ParticleSystem>();
        Engine.RunFrame(0.02f);
        snow.DrawWalkParticles();
        snow.DrawSnowWhirl();
        // Skip(1) drops the original Walk object, which the scene lists first because it was
        // created before the copies; one copy is expected per draw call.
        GameObject[] copies = GameObject.FindGameObjectsWithTag("Walk").Skip(1).ToArray();
        Assert.All(copies, c => Assert.Equal(snow.transform.position, c.transform.position));
        Assert.Equal(2, copies.Length);
        Engine.RunFrame(0.5f);
        // After 0.5 s both copies are expected to have been destroyed and removed from the scene,
        // leaving only the original.
        Assert.Single(GameObject.FindGameObjectsWithTag("Walk"));
    }

    [Fact]
    public void AudioControllerPlaysEachEventAtItsPosition()
    {
        AudioController audio = nest.gameObject.AddComponent<AudioController>();
        nest.transform.position = new Vector3(4, 0, 1);
        audio.PlayFootstepSound();
        audio.PlayDropStoneSound();
        audio.PlayStonePickSound();
        audio.PlayAlertSound();
        audio.PlayPushSound();
        audio.PlayWaterSound();
        Assert.Equal(new[] { "Footsteps", "Stone_Putdown", "Stone_Pickup", "Enemy_Alert", "Enemy_Push", "Fall_Into_Water" }, Sounds());
        // Every event is expected at the nest's position (4, 0, 1), because the audio component
        // sits on the nest's object.
        Assert.All(RuntimeManager.played, p => Assert.Equal(nest.transform.position, p.position));
    }
}
