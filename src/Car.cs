/*
 * Drives the player car through four WheelColliders. FixedUpdate reads the InputController axes,
 * applies nitrous boost, sets steering from a speed-based curve and limits motor torque at
 * speedLimit, while Update copies wheel poses onto the tire meshes. Checkpoint triggers advance
 * the static checkPointCount. A Bounds hit costs a chance and respawns the car at that checkpoint
 * through ResetCarStateToStart, and a LevelFinish hit stops the car and opens the finish menu.
 * doOnce is shared by these handlers, so a bounds hit counts once until it is set again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Car : MonoBehaviour {

    /// <summary>
    /// Index 0 and 1 are the steered and driven wheels. The loops assume exactly four entries here
    /// and in tireMeshes.
    /// </summary>
    public WheelCollider[] wheelColliders = new WheelCollider[4];
    public Transform[] tireMeshes = new Transform[4];

    public float maxTorque = 50f;
    public float brakeForce;
    public Transform centerOfMass;

    public ParticleSystem fire;
    public Rigidbody m_rigidBody;

    float TargetCameraFov = 75f;
	public  float steer;
    public float accelerate;

    public float carbreak =1.0f;

    int boostervalue;

    public float speedLimit;

    public float carDotProduct;

	public float start;
	public float End;
	public float Lerpvalue;
	private float turnAngle;

    public bool limitApplied;

    Quaternion originalRotation;
	Camera carCam;
	float originalCamFov;

    float slowdown;

    float finalAngle;

	public AnimationCurve steerCurve;

    public static Car Static =null;

    void Start()
    {
        m_rigidBody = GetComponent<Rigidbody>();
        m_rigidBody.centerOfMass = centerOfMass.localPosition;
        Static = this;
        // Static fields survive scene reloads, so the count is reset when the car starts.
        checkPointCount = 0;
        originalRotation = transform.rotation;
        carCam = Camera.main;
        originalCamFov = carCam.fieldOfView;
    }
	void OnCollisionEnter(Collision incoming){
        // doOnce is set again by touching or leaving a Container, touching StartingLocation, or
        // landing after a respawn.
        if (incoming.collider.name.Contains("Bounds") && doOnce)
        {
            // ResetCarStateToStart below replaces this pose with the current checkpoint's pose.
            transform.position = incoming.collider.transform.GetChild(0).transform.position;
            transform.rotation = incoming.collider.transform.GetChild(0).transform.localRotation;
            m_rigidBody.velocity = Vector3.zero;
            m_rigidBody.angularVelocity = Vector3.zero;
            doOnce = false;
            Ace_IngameUiControl.Static.chancesCount--;
            ResetCarStateToStart();
        }
        if (incoming.collider.name.Contains("Container") || incoming.collider.name.Contains("StartingLocation"))
        {
            doOnce = true;
        }
        else if (incoming.collider.name.Contains("LevelFinish"))
        {
            // A FinalFinish tag returns to the splash scene instead of opening the finish menu.
            if (incoming.collider.gameObject.tag == "FinalFinish")
            {
                Application.LoadLevel("splashscreen");
            }
            else
            {
                Ace_IngameUiControl.Static.GameFinishMenuActive();
                m_rigidBody.velocity = Vector3.zero;
                // All four wheels are braked at ten times brakeForce. Setting enabled false stops
                // FixedUpdate and Update, so these torques stay in place.
                for (int i = 0; i < 4; i++)
                {
                    wheelColliders[i].motorTorque = 0;
                    wheelColliders[i].brakeTorque = brakeForce * 10;
                }
                SoundController.Static.pichvolume = 0;
                fire.enableEmission = false;
                SoundController.Static.stopNitrousSound();
                enabled = false;
            }
        }
        // Runs on every collision, and FixedUpdate overwrites it on the next physics step while
        // the car is enabled.
        wheelColliders[0].steerAngle = InputController.Static.HorizontalAxis * 0.1f;
        wheelColliders[1].steerAngle = wheelColliders[0].steerAngle;
	}
    public void ResetCarStateToStart()
    {
        m_rigidBody.velocity = Vector3.zero;
        m_rigidBody.angularVelocity = Vector3.zero;
        doOnce = false;
        // The car stays kinematic during the teleport. FallDowntoGround restores physics 0.1 s
        // later and sets doOnce again.
        m_rigidBody.isKinematic = true;
        Invoke("FallDowntoGround", 0.1f);
        // More checkpoint triggers than entries still map to the last entry.
        if (checkPointCount > GameController.Static.checkPoints.Length - 1)
        {
            checkPointCount = GameController.Static.checkPoints.Length - 1;
        }
        transform.position = GameController.Static.checkPoints[checkPointCount].position;
        transform.rotation = GameController.Static.checkPoints[checkPointCount].localRotation;
        // Each respawn refills nitrous to full.
        Ace_IngameUiControl.Static.nitrousEnergy = 1f;
    }
    void OnCollisionExit(Collision collisionInfo)
    {
        if (collisionInfo.collider.name.Contains("Container"))
        {
            // Each exit from a Container adds one point.
            Ace_IngameUiControl.Static.ingamescore++;
            doOnce = true;
        }
    }
    public static  int checkPointCount;

    float lastTimeIncrease;

    void OnTriggerEnter(Collider collider)
    {
        if (collider.name.Contains("CheckPoint"))
        {
            // Disabling the collider counts each checkpoint once. The 1 s gap also ignores a
            // second checkpoint reached within a second.
            if(Time.timeSinceLevelLoad - lastTimeIncrease > 1f) {
                SoundController.Static.playSoundFromName("CheckPoint");
                checkPointCount++;
                collider.enabled = false;
                lastTimeIncrease = Time.timeSinceLevelLoad;
            }
        }
    }
    void FixedUpdate()
    {
        steer = InputController.Static.HorizontalAxis;
        accelerate = InputController.Static.VerticalAxis;

        // Boost needs more than 0.1 energy and forces full throttle with doubled torque and
        // steering.
        if (InputController.Static.isbooster && Ace_IngameUiControl.Static.nitrousEnergy > 0.1f)
        {
            accelerate = 1;
               boostervalue = 2;
            // VelocityChange adds speedBoostChange m/s every physics step whatever the mass.
            m_rigidBody.AddForce(transform.forward * speedBoostChange, ForceMode.VelocityChange);
            Ace_IngameUiControl.Static.ReduceNitrousEnergy();
            fire.enableEmission = true;
            SoundController.Static.playNitrousSound();
            carCam.fieldOfView = Mathf.Lerp(carCam.fieldOfView, TargetCameraFov, Time.deltaTime * 2);
        }
        else
        {
            fire.enableEmission = false;
            SoundController.Static.stopNitrousSound();
            boostervalue = 1;
            carCam.fieldOfView = Mathf.Lerp(carCam.fieldOfView, originalCamFov, Time.deltaTime * 3);
        }
        carDotProduct = Vector3.Dot(m_rigidBody.velocity, transform.forward);
        Lerpvalue = carDotProduct;
        // At full throttle and 3 m/s forward, 1*(1+3/3) = 2, which is clamped to 1. Moving
        // backwards gives a lower or negative value.
        SoundController.Static.pichvolume = Mathf.Clamp(accelerate*(1+carDotProduct/3),-1,1);
        // The curve is sampled at forward speed to blend between start and End. With start 30, End
        // 10 and a curve value of 0.5 the angle is 20°, and steer 0.5 with boost gives 0.5*20*2 =
        // 20°.
        turnAngle = Mathf.Lerp(start,End, steerCurve.Evaluate(Lerpvalue));
        finalAngle = steer * turnAngle *boostervalue;
        wheelColliders[0].steerAngle = finalAngle;
        wheelColliders[1].steerAngle = finalAngle;



        carDotProduct = Vector3.Dot(m_rigidBody.velocity, transform.forward);

        // Only the front wheels are driven. At or above speedLimit, reverse torque pushes the
        // speed back down.
        for (int i = 0; i < 2; i++)
        {
            if (carDotProduct < speedLimit)
            {
                wheelColliders[i].motorTorque = accelerate * maxTorque* boostervalue;
                
            }
            else
            {
                wheelColliders[i].motorTorque = -1 * maxTorque * boostervalue;
                
            }

        }
        // Reverse input turns the body by -steer/3 degrees per step. If the car is grounded and
        // still rolling forward faster than 1 m/s, its velocity is zeroed.
        if (accelerate < 0)
        {
            transform.Rotate(0, -steer/3, 0);
            if (carDotProduct > 1 && wheelColliders[0].isGrounded)
            {
                m_rigidBody.velocity = Vector3.zero;
            }
        }
        else if (accelerate > .1f && carDotProduct<1)
        {
            m_rigidBody.AddForce(transform.forward, ForceMode.VelocityChange);
        }
        else if (accelerate == 0)
        {

            for (int i = 0; i < 2; i++)
            {
                wheelColliders[i].motorTorque = 0;
                wheelColliders[i].brakeTorque = 0;
            }
        }
        // At full throttle below 1 m/s the body is rotated directly, so the car can turn almost in
        // place.
        if (carDotProduct < 1 && accelerate == 1)
        {
            transform.Rotate(0, steer, 0);
        }
        // checkedChances makes the game-over call happen once.
        if (Ace_IngameUiControl.Static.chancesCount < 0 && !checkedChances)
        {
            Ace_IngameUiControl.Static.gameend();
            m_rigidBody.velocity = Vector3.zero;
            checkedChances = true;
        }

    }
    [Range(0.01f, 0.1f)]
    public float speedBoostChange=0.1f;
    bool checkedChances;

    void Update()
    {
        UpdateMeshesPositions();
    }
    void UpdateMeshesPositions()
    {
        for (int i = 0; i < 4; i++)
        {
            Quaternion quaternion;
            Vector3 position;
            wheelColliders[i].GetWorldPose(out position, out quaternion);
            tireMeshes[i].position = position;
            tireMeshes[i].rotation = quaternion;
        }
    }

    
    void FallDowntoGround()
    {
        m_rigidBody.isKinematic = false;
        for (int i = 0; i < 4; i++)
        {
            wheelColliders[i].motorTorque = 0;
            doOnce = true;
        }
    }
   public bool doOnce = true;
}
