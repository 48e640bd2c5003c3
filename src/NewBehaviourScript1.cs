using UnityEngine;

/// <summary>
/// Has empty Start and Update methods, so attaching it has no effect.
/// </summary>
public class NewBehaviourScript1 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
