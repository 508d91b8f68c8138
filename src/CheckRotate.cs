using UnityEngine;

public class CheckRotate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns -0.45 degrees about Y each frame, so the speed depends on frame rate.
        gameObject.transform.Rotate(new Vector3(0,-90,0) * 0.005f);
    }
}
