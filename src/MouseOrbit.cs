/*
 * Orbits this transform around target at a fixed distance, steered by the CnControls joystick
 * axes, every LateUpdate.
 */
using UnityEngine;
using CnControls;

public class MouseOrbit : MonoBehaviour
{

    public Transform target;
    public float distance = 10.0f;

    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;

    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;

    private float x = 0.0f;
    private float y = 0.0f;

    void LateUpdate()
    {

		float horizontal = CnInputManager.GetAxis("Horizontal");
		float vertical = CnInputManager.GetAxis("Vertical");

        if (target)
        {
			// A fully deflected axis turns the view 4 degrees per second.
			x += horizontal* Time.deltaTime *4 ;
			y -= vertical * Time.deltaTime*4;
          
            // Wraps the angle by one turn, then limits pitch; with the default limits, y 85
            // becomes 80.
            y = ClampAngle(y, yMinLimit, yMaxLimit);

            Quaternion rotation = Quaternion.Euler(y, x, 0);
            // Places the camera distance units behind target along the rotated view, so it always
            // faces target.
            Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;

            transform.rotation = rotation;
            transform.position = position;


        }
        else
        {
            Cursor.visible = true;
        }
    }

    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
}
