using UnityEngine;

/// <summary>
/// Removes its own GameObject lifetime seconds after Start; a lifetime of zero removes it at the
/// end of the first frame.
/// </summary>
public class destroyer : MonoBehaviour
{
    public float lifetime;
    // Use this for initialization
    void Start()
    {
        Destroy(gameObject,lifetime);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
