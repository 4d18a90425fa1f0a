using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    [SerializeField] private GameObject target;
    private Vector3 offset;
    // Start is called before the first frame update
    void Start()
    {
        offset = transform.position - target.transform.position;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Closes 5% of the remaining gap each frame, e.g. 10 units away moves 0.5.
        transform.position = Vector3.Lerp(transform.position, target.transform.position + offset, 0.05f);
    }

    /// <summary>
    /// The new target keeps the offset taken at Start.
    /// </summary>
    public void SetTarget(GameObject t)
    {
        target = t;
    }
}
