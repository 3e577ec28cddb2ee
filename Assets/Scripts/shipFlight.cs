/*
 * Moves the ship forward every frame and, when steering is enabled, turns it using the keyboard
 * axes plus either device tilt or mouse position, pushing it back toward a box around the origin.
 * The camera either trails behind and above the ship, which also moves the cleanup object, or
 * creeps forward while watching it. Two static flags switch between these modes: leaving a
 * "stopcamctl" trigger sets them and staying inside one clears them. Shots, trigger entries and
 * collisions are logged in Mission's trigger arrays.
 */
using UnityEngine;

public class shipFlight : MonoBehaviour
{
    public Transform camLook;
    public float flySpeed = 5f;
    public float turnSpeed = 2f;
    public GameObject cleanup;
    /// <summary>
    /// Tilt is used when the "ctrl" preference is 0 or absent; any other value selects mouse
    /// steering.
    /// </summary>
    private bool usegyro = true;
    public static bool incontrol = false;
    public static bool camfollow = false;
    private Vector3 accref;
    private Vector3 acccur;
    void Awake()
    {
        incontrol = false;
        camfollow = false;
        usegyro = true;
        // Later tilt readings are measured against this starting reading, so the device's resting
        // angle counts as level.
        accref = Input.acceleration;
        acccur = Vector3.zero;
        if (PlayerPrefs.HasKey("ctrl"))
        {
            if (PlayerPrefs.GetInt("ctrl") == 0) usegyro = true;
            else usegyro = false;
        }
    }
    void Start()
    {
    }
    void Update()
    {
        if (incontrol)
        {
            if (Input.GetMouseButtonDown(0) || Input.GetButtonDown("Fire1"))
            {
                // The index is read on both lines and advanced only on the second, so type and
                // source share one slot.
                Mission.triggerTyp[Mission.triggerCount] = "Fshot";
                Mission.triggerSrc[Mission.triggerCount++] = gameObject;
            }
            float turnX = 0;
            float turnY = 0;
            turnY += Input.GetAxis("Vertical");
            turnX += Input.GetAxis("Horizontal");

            if (usegyro)
            {
                Vector3 acc = Input.acceleration - accref;
                // Sideways tilt becomes an angle scaled by 1.5 and clamped to ±0.5; acc.x 0.2 with
                // acc.y 1 gives about 0.30.
                turnX += Mathf.Clamp((Mathf.Atan2(acc.x, Mathf.Abs(acc.y))) * 1.5f, -0.5f, 0.5f);
                turnY += Mathf.Clamp(acc.z * -2, -0.5f, 0.5f);
            }
            else
            {
                Vector3 mousePos = Input.mousePosition;
                // The cursor's offset from screen centre lies in -0.5..0.5, so the centre adds
                // nothing and the right edge adds sin(0.5), about 0.48; vertical input is
                // inverted.
                turnX += Mathf.Sin((mousePos.x) / Screen.width - 0.5f);
                turnY += Mathf.Sin((mousePos.y) / Screen.height - 0.5f) * -1;
            }
            // Outside x ±3 or y ±2.3 a push proportional to the overshoot is added; at x 4.5,
            // turnX gains -0.5.
            if (transform.position.x > 3) turnX += (3 - transform.position.x) / 3;
            if (transform.position.x < -3) turnX += (-3 - transform.position.x) / 3;
            if (transform.position.y > 2.3f) turnY -= (2.3f - transform.position.y) / 3;
            if (transform.position.y < -2.3f) turnY -= (-2.3f - transform.position.y) / 3;
            // The target is an absolute rotation, so zero input aims along world z; the turn is
            // capped at 60 degrees per second.
            Quaternion _lookRotation = Quaternion.Euler(turnY * turnSpeed, turnX * turnSpeed, 0);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, _lookRotation, 60 * Time.deltaTime);
        }
        // Forward motion continues even when steering is disabled.
        transform.position = transform.position + transform.forward * Time.deltaTime * flySpeed;

        if (camfollow)
        {
            // The camera sits at half the ship's x and y, 1.5 higher and 2 behind; a ship at
            // (2,1,10) puts it at (1,2,8).
            Vector3 camskew = new Vector3(transform.position.x / 2, 1.5f + transform.position.y / 2, transform.position.z - 2);
            Camera.mainCamera.transform.position = camskew;
            Camera.mainCamera.transform.rotation = Quaternion.RotateTowards(Camera.mainCamera.transform.rotation, Quaternion.Euler(0, 0, 0), 90 * Time.deltaTime);
            Camera.mainCamera.transform.LookAt(camLook, Camera.mainCamera.transform.up);
            Vector3 cleanupskew = new Vector3(0, 0, transform.position.z - 15);
            cleanup.transform.position = cleanupskew;
        }
        else
        {
            // Without follow, the camera drifts along world z at half the flying speed.
            Camera.mainCamera.transform.position = Camera.mainCamera.transform.position + new Vector3(0, 0, 1) * (flySpeed / 2) * Time.deltaTime;
            Camera.mainCamera.transform.LookAt(transform);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "stopcamctl")
        {
            camfollow = true;
            incontrol = true;
        }
    }
    void OnTriggerStay(Collider other)
    {
        // This runs on every physics step during the overlap, so control returns only on exit.
        if (other.tag == "stopcamctl")
        {
            camfollow = false;
            incontrol = false;
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // Every trigger entry is logged, whatever its tag, including the stopcamctl zones.
        Mission.triggerTyp[Mission.triggerCount] = "C";
        Mission.triggerSrc[Mission.triggerCount] = gameObject;
        Mission.triggerTgt[Mission.triggerCount++] = other.gameObject;
    }
    void OnCollisionEnter(Collision coll)
    {
        Collider other = coll.collider;
        Mission.triggerTyp[Mission.triggerCount] = "C";
        Mission.triggerSrc[Mission.triggerCount] = gameObject;
        Mission.triggerTgt[Mission.triggerCount++] = other.gameObject;
    }
}
