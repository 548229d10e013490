using UnityEngine;

public class Rotato : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spins about the local z axis at 30 degrees per second; scaling by deltaTime keeps the
        // rate the same at any frame rate.
        transform.Rotate(0, 0f, 30 * Time.deltaTime);
    }
}
