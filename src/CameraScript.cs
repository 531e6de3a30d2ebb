/*
 * Moves the camera's parent sideways to follow the current ball while the game state is named
 * InGame, and tracks how fast the camera is travelling. LateUpdate fetches the ball again from
 * CharacterManager on each frame, so a replaced ball is picked up. It follows only while that ball
 * reports isFollowable. The follow keeps the parent's height and depth fixed and eases its x
 * toward a point a third of a screen width to the right of the ball. reset restores the values
 * captured in Awake.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

    /// <summary>
    /// Smoothing time passed to SmoothDamp; larger values make the camera lag further behind.
    /// </summary>
    public float dampTime;

    /// <summary>
    /// Negated x travel per second, so it is negative while the camera moves right.
    /// </summary>
    public float speed;
    
    float oldPosition;

    private Vector3 velocity = Vector3.zero;

    private float xOffsetCamera;

    private Ball ball;

    private float screenWidthInPoints;

    private float sizeIni;
    private float newSize;
    private float sizeMax;
    private float sizeMin;
    private float zoomTimePassed;

    private float ballSpeedReference;

    private Camera currentCamera;

    private Vector3 initialPos;

    private bool motionBlurEnabled;

    void Awake(){
        currentCamera = gameObject.GetComponent<Camera>();
        // Stored from the parent because every movement is applied to the parent, not to this
        // camera.
        initialPos = transform.parent.position;
        ball = CharacterManager.instance.inGameCurrentBallInstance.GetComponent<Ball>();
        sizeIni = currentCamera.orthographicSize;
    }

    void LateUpdate(){
        if (StateManager.instance.currentState.stateName == "InGame")
        {
            // Frames with zero delta time are skipped to avoid dividing by zero, and speed keeps
            // its previous value.
            if (Time.deltaTime > 0){
                speed = - (transform.position.x - oldPosition)/Time.deltaTime;
            }
            
            oldPosition = transform.position.x;
            ball = CharacterManager.instance.inGameCurrentBallInstance.GetComponent<Ball>();

            if (ball.isFollowable){
                smoothFollow();
            }

        }
    }

    void smoothFollow()
    {
        // The orthographic size is half the view height. For example, size 5 at a 16:9 aspect
        // gives a height of 10, a width of about 17.8 and an offset of about 5.9.
        float cameraHeight = 2f * currentCamera.orthographicSize;
        screenWidthInPoints = cameraHeight * currentCamera.aspect;

        xOffsetCamera = screenWidthInPoints * 1f/3f;

        Vector3 screenPoint = currentCamera.WorldToViewportPoint(ball.transform.position);
        // The viewport centre projected at the ball's depth is the world point at the middle of
        // the screen, so delta is how far the ball is from it.
        Vector3 delta = ball.transform.position - currentCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, screenPoint.z));
        Vector3 destination = transform.parent.position + delta;
        destination.y = transform.parent.position.y;
        // Putting the centre a third of a width right of the ball leaves the ball one sixth of the
        // width from the left edge.
        destination.x += xOffsetCamera;

        destination.z = initialPos.z;

        // velocity is carried between frames by ref, so it must persist between calls; reset sets
        // it back to zero.
        transform.parent.position = Vector3.SmoothDamp(transform.parent.position, destination, ref velocity, dampTime);
    }

    void adjustSize()
    {
        float speed = 0.3f;
       
        if (currentCamera.orthographicSize < newSize - speed)
        {
            currentCamera.orthographicSize += speed;
        }
        else if (currentCamera.orthographicSize > newSize + speed)
        {
            currentCamera.orthographicSize -= speed;
        }
        else
        {
            currentCamera.orthographicSize = newSize;
        }
    }

    void adjustYPosition()
    {
        transform.parent.position = new Vector3 (transform.parent.position.x, initialPos.y + (currentCamera.orthographicSize - sizeIni), transform.parent.position.z);
    }

    void getNewCameraSize()
    {
        float ratio = Mathf.Abs(ball.rigidbody2D.velocity.x / ball.requiredSpeedX);

        newSize = sizeMax * ratio;
        newSize = Mathf.Round(newSize);

        if (newSize > sizeMax)
        {
            newSize = sizeMax;
        }

        else if (newSize < sizeMin)
        {
            newSize = sizeMin;
        }
    }

    /// <summary>
    /// Returns position, size, speed tracking and the follow's damping velocity to their Awake
    /// values.
    /// </summary>
    public void reset()
    {
        newSize = sizeIni;
        transform.parent.position = initialPos;
        velocity = Vector3.zero;
        currentCamera.orthographicSize = sizeIni;
        oldPosition = 0;
        speed = 0;
    }


}
