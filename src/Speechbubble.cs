/*
 * Makes a speech bubble bob up and down and show a mood icon for a limited time. Start hides the
 * icon holder, caches the sprite renderer and records two local positions 0.2 units apart. Update
 * moves between them every frame. SetMood swaps the sprite, shows the holder and schedules
 * LetImageDisappear after disableTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Speechbubble : MonoBehaviour
{
    Vector3 pos1;
    Vector3 pos2;
    public float speed;

    public Sprite[] moodImages;
    public GameObject moodImage;
    private SpriteRenderer spriteRenderer;
    public GameObject iconHolder;

    private float disableTime = 4f;

    // Use this for initialization
    void Start()
    {
        LetImageDisappear();

        spriteRenderer = moodImage.GetComponent<SpriteRenderer>();

        pos1 = transform.localPosition;
        // The upper end of the bob is 0.2 units above the starting local position.
        pos2 = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.2f, transform.localPosition.z);

    }

    void Update()
    {
        // PingPong makes t rise from 0 to 1 and fall back again, over and over. With speed 1, one
        // full up-and-down cycle takes 2 seconds.
        float t = Mathf.PingPong(Time.time * speed, 1.0f);
        transform.localPosition = Vector3.Lerp(pos1, pos2, t);
    }

    /// <summary>
    /// Start must have run first, so that spriteRenderer is set. The names Angry, Embarassed, Love
    /// and Sad map to sprites 0 to 3. Any other string keeps the current sprite, but the holder is
    /// still shown and hidden again later.
    /// </summary>
    public void SetMood(string mood)
    {
        if (mood == "Angry")
        {
            spriteRenderer.sprite = moodImages[0];
        }

        if (mood == "Embarassed")
        {
            spriteRenderer.sprite = moodImages[1];
        }

        if (mood == "Love")
        {
            spriteRenderer.sprite = moodImages[2];

            
        }

        if (mood == "Sad")
        {
            spriteRenderer.sprite = moodImages[3];
        }

        Invoke("LetImageDisappear", disableTime);
        iconHolder.SetActive(true);
    }

    void LetImageDisappear()
    {
        iconHolder.SetActive(false);

    }

    /// <summary>
    /// The new time only affects SetMood calls made after this one.
    /// </summary>
    public void setDisableTime(float time)
    {
        disableTime = time;
    }




}
