/*
 * Orbits a camera around a target in LateUpdate, using pitch, yaw and roll angles and a zoom
 * distance. For cameraStartingTime seconds after Start only the pitch is eased toward the
 * target's. After that, a mouse drag turns the camera, movement input or rotateBehind eases it
 * behind the target, the scroll wheel or zoom_in_out changes the distance, and the roll follows
 * the target's. With autoZoom a line cast from a point targetHeight above the target pulls the
 * camera in front of obstacles. In webScreenMode mouse input counts only while
 * StaticSwitches.hitWebScreen is false.
 */
using UnityEngine;
using System.Collections;

public class WowCamera_003 : MonoBehaviour
{
    public Transform target;
    public bool webScreenMode;
    private float xDeg;
    private float yDeg;
    /// <summary>
    /// Pitch computed once by CameraStartingPosition; init_pos_camera restores it.
    /// </summary>
    private float yDeg_origin;
    private float zDeg;
    public float targetHeight = 3.0f;
    public float distance = 9.0f;
    public float offsetFromWall = 0.1f;
    public float maxDistance = 100.0f;
    public float minDistance = 0.6f;
    public float xSpeed = 200.0f;
    public float ySpeed = 200.0f;
    /// <summary>
    /// Pitch limits in degrees applied every frame by ClampAngle; yaw uses the private ±360 limits,
    /// so in practice it only wraps.
    /// </summary>
    public int yMinLimit = -80;
    public int yMaxLimit = 80;
    private int xMinLimit = -360;
    private int xMaxLimit = 360;
    public int zoomRate = 40;
    public float rotationDampening = 3.0f;
    public float zoomDampening = 5.0f;
    /// <summary>
    /// -1 sets every bit, so by default the line cast in LateUpdate hits all layers.
    /// </summary>
    public LayerMask collisionLayers = -1;
    public bool lockToRearOfTarget = true;
    public bool allowMouseInputX = true;
    public bool allowMouseInputY = true;
    public float landscapeBackStiffness = 5.0f;
    public bool cameraStartingOn;
    public float cameraStartingTime = 0.2f;

    public bool autoZoom;


    /// <summary>
    /// desiredDistance follows zoom input, correctedDistance is that value or the distance to an
    /// obstacle, and currentDistance eases toward correctedDistance and is used only when autoZoom
    /// is on.
    /// </summary>
    private float currentDistance;
    private float desiredDistance;
    private float correctedDistance;
    private bool rotateBehind;

    public void Init()
    {
        cameraStartingOn = true;
        StartPositionningCamera();
    }

    void Start()
    {
        Vector3 angles = transform.eulerAngles;
        xDeg = angles.y;
        yDeg = angles.x;
        currentDistance = distance;
        desiredDistance = distance;
        correctedDistance = distance;
        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().freezeRotation = true;
        }
        if (lockToRearOfTarget)
        {
            rotateBehind = true;
        }
        // Because Start calls Init, the starting phase always runs once; calling Init again
        // replays it.
        Init();
    }
    public void init_pos_camera()
    {
        yDeg = yDeg_origin;
    }

    private void StartPositionningCamera()
    {
        StartCoroutine(CameraStartingPosition(cameraStartingTime));
    }

    IEnumerator CameraStartingPosition(float waitTime)
    {
        float targetRotationAngleX = target.eulerAngles.x;
        // Starts from the camera's own pitch raised by targetHeight * 10 degrees (30 with the
        // default height of 3) and takes one damped step toward the target's pitch.
        float currentRotationAngleX = transform.eulerAngles.x + targetHeight * 10;
        yDeg_origin = Mathf.LerpAngle(currentRotationAngleX, targetRotationAngleX, rotationDampening * Time.deltaTime);
        yield return new WaitForSeconds(waitTime);
        // Until this runs, LateUpdate stays in the starting branch.
        cameraStartingOn = false;
    }

    void LateUpdate()
    {
        if (!target) return;
        // While starting, only yDeg is recomputed each frame and the transform is left alone; the
        // first frame after the phase applies it.
        if (cameraStartingOn)
        {
            float targetRotationAngleX = target.eulerAngles.x;
            float currentRotationAngleX = transform.eulerAngles.x + targetHeight * 10;
            yDeg = Mathf.LerpAngle(currentRotationAngleX, targetRotationAngleX, rotationDampening * Time.deltaTime);
        }
        else
        {
            if (Input.mousePosition.x < 0 || Input.mousePosition.y < 0 ||
            Input.mousePosition.x > Screen.width || Input.mousePosition.y > Screen.height)

            {//the camera is not updated while the cursor is outside the game area
                return;
            }

            // Either mouse button drags: Mouse X adds to yaw and Mouse Y subtracts from pitch,
            // scaled by speed and 0.02, so 1 unit of Mouse X at xSpeed 200 turns 4 degrees.
            if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
            {
                if (webScreenMode)
                {
                    if (StaticSwitches.hitWebScreen == false)   //only if the player press his mouse in screen area
                    {
                        if (allowMouseInputX)
                        {
                            xDeg += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
                        }
                        else
                        {
                            // With horizontal mouse input disabled, dragging still swings the
                            // camera behind the target.
                            RotateBehindTarget();
                        }
                        if (allowMouseInputY)
                        {
                            yDeg -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
                        }
                        if (!lockToRearOfTarget)
                        {
                            rotateBehind = false;
                        }
                        else {
                            rotateBehind = true;
                        }
                    }
                }
                else
                {
                    if (allowMouseInputX)
                    {
                        xDeg += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
                    }
                    else
                    {
                        RotateBehindTarget();
                    }
                    if (allowMouseInputY)
                    {
                        yDeg -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
                    }
                    if (!lockToRearOfTarget)
                    {
                        rotateBehind = false;
                    }
                    else {
                        rotateBehind = true;
                    }
                }

            }
            else if (Input.GetAxis("Vertical") != 0 || Input.GetAxis("Horizontal") != 0 || rotateBehind)
            {
                RotateBehindTarget();
            }
            yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);
            xDeg = ClampAngle(xDeg, xMinLimit, xMaxLimit);


            {   //zDeg landscape back
                float targetAngleZ = target.eulerAngles.z;
                float currentAngleZ = transform.eulerAngles.z;
                // Roll eases toward the target's roll at landscapeBackStiffness per second.
                zDeg = Mathf.LerpAngle(currentAngleZ, targetAngleZ, landscapeBackStiffness * Time.deltaTime);
            }
            Quaternion rotation = Quaternion.Euler(yDeg, xDeg, zDeg);
            if (webScreenMode)
            {
                if (StaticSwitches.hitWebScreen == false)   //only if the player press his mouse in screen area
                {
                    // The zoom step scales with the current distance: at 9 units, scroll 0.1,
                    // deltaTime 0.02 and zoomRate 40 it shrinks by 0.72 to 8.28, then is clamped
                    // to minDistance..maxDistance.
                    desiredDistance -= (Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime) * zoomRate * Mathf.Abs(desiredDistance);
                    desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
                    correctedDistance = desiredDistance;
                }
            }
            else {
                desiredDistance -= (Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime) * zoomRate * Mathf.Abs(desiredDistance);
                desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
                correctedDistance = desiredDistance;
            }



            // calculate desired camera position
            Vector3 vTargetOffset = new Vector3(0, -targetHeight, 0);
            // Subtracting the offset raises the pivot by targetHeight, and the camera sits
            // desiredDistance back from that point along its own forward direction.
            Vector3 position = target.position - (rotation * Vector3.forward * desiredDistance + vTargetOffset);

            if (autoZoom)   //check for collision using the true target's desired registration point as set by user using height
            {
                RaycastHit collisionHit;
                Vector3 trueTargetPosition = new Vector3(target.position.x, target.position.y + targetHeight, target.position.z);

                //if there was a collision, correct the camera position and calculate the corrected distance
                bool isCorrected = false;
                // A hit sets the distance to the obstacle's distance minus offsetFromWall.
                if (Physics.Linecast(trueTargetPosition, position, out collisionHit, collisionLayers))
                {
                    correctedDistance = Vector3.Distance(trueTargetPosition, collisionHit.point) - offsetFromWall;
                    isCorrected = true;
                }

                //for smoothing, lerp distance only if either distance wasn't corrected, or correctedDistance is more than currentDistance
                currentDistance = !isCorrected || correctedDistance > currentDistance ? Mathf.Lerp(currentDistance, correctedDistance, Time.deltaTime * zoomDampening) : correctedDistance;

                // keep within legal limits
                currentDistance = Mathf.Clamp(currentDistance, minDistance, maxDistance);

                //recalculate position based on the new currentDistance
                position = target.position - (rotation * Vector3.forward * currentDistance + vTargetOffset);
            }

            //finally Set rotation and position of camera
            transform.rotation = rotation;
            transform.position = position;
        }
    }

    public void zoom_in_out(float mouse_weel_input)
    {
        // Same step as the scroll wheel in LateUpdate, for callers that supply their own input; it
        // does not check webScreenMode.
        desiredDistance -= mouse_weel_input * Time.deltaTime * zoomRate * Mathf.Abs(desiredDistance);
        desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
        correctedDistance = desiredDistance;
    }

    private void RotateBehindTarget()
    {
        float targetRotationAngle = target.eulerAngles.y;
        float currentRotationAngle = transform.eulerAngles.y;
        // Eases from the camera's current yaw, not from xDeg, toward the target's yaw.
        xDeg = Mathf.LerpAngle(currentRotationAngle, targetRotationAngle, rotationDampening * Time.deltaTime);

        // Stop rotating if completely behind target, unless lockToRearOfTarget is checked
        if (targetRotationAngle == currentRotationAngle)
        {
            if (!lockToRearOfTarget)
            {
                rotateBehind = false;
            }
        }
        // Keep the camera rotating behind the target for next frame, if necessary
        else
        {
            rotateBehind = true;
        }
    }

    private static float ClampAngle(float angle, float min, float max)
    {
        // Wraps once by 360 before clamping: 400 becomes 40 and -370 becomes -10, then the result
        // is limited to min..max.
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
}
