/*
 * Free-flight controls: W/S, Q/E and A/D push the x, y and z target angles by 0.6 each frame.
 * Shift and Ctrl move flySpeed within about ±10. Each frame the object moves forward and eases its
 * angles toward the targets.
 */
using UnityEngine;

public class _PlayerFullFly : MonoBehaviour
{
    public float flySpeed = 10;
    public float RotationSpeed = 5f;
    public Transform PlaneTransform;

    private float c_flySpeed;

    Vector3 t_RotationsPlane;
    Vector3 c_RotationsPlane;
    Vector3 t_Rotations;

    Vector3 c_Rotations;

    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Q))
        {
            t_Rotations.y -= 0.6f;
        }
        else if (Input.GetKey(KeyCode.E))
        {
            t_Rotations.y += 0.6f;
        }

        if (Input.GetKey(KeyCode.A))
        {
            t_Rotations.z += 0.6f;
        }
        else if (Input.GetKey(KeyCode.D))
        {
            t_Rotations.z -= 0.6f;
        }


        if (Input.GetKey(KeyCode.W))
        {
            t_Rotations.x += 0.6f;
        }
        else if (Input.GetKey(KeyCode.S))
        {
            t_Rotations.x -= 0.6f;
        }


        if (Input.GetKey(KeyCode.LeftShift))
        {
            if (flySpeed < 10) flySpeed += 0.1f;
        }
        else if (Input.GetKey(KeyCode.LeftControl))
        {
            if (flySpeed > -10) flySpeed -= 0.1f;
        }
        else
        {
            // With no speed key, c_flySpeed moves 1% toward zero, but the lerp after the move
            // pulls it 60% back toward flySpeed, which itself keeps its value.
            c_flySpeed = Mathf.Lerp(c_flySpeed, 0, 0.01f);
        }

        transform.Translate(Vector3.forward * Time.deltaTime * c_flySpeed);
        c_flySpeed = Mathf.Lerp(c_flySpeed, flySpeed, 0.6f);

        applyRotation();
    }

    void applyRotation()
    {
        // Plain Lerp, so the targets are never wrapped at 360 and keep accumulating; at
        // RotationSpeed 5 and 60 fps each axis closes about 8% of the gap per frame.
        c_Rotations = new Vector3(Mathf.Lerp(c_Rotations.x, t_Rotations.x, RotationSpeed * Time.deltaTime), Mathf.Lerp(c_Rotations.y, t_Rotations.y, RotationSpeed * Time.deltaTime), Mathf.Lerp(c_Rotations.z, t_Rotations.z, RotationSpeed * Time.deltaTime));
        transform.eulerAngles = c_Rotations;
    }
}
