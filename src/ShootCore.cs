/*
 * Runs a swipe-to-shoot basketball loop on one rigidbody ball. reset places the ball at a random
 * spot around the origin, turns the ball's parent to face the origin, and works out forward and
 * upward speeds from _flyTime and the ring height. Update sends pointer input to mouseBegin and
 * mouseMove. mouseMove launches the ball once an upward swipe is long enough and its ray hits
 * something. After launch, Update holds the forward speed fixed each frame. Touching the floor
 * calls reset again, and a change in screen height reruns calculateFactors.
 */
using UnityEngine;
using System.Collections;

public class ShootCore : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it holds the most recently awakened instance.
	/// </summary>
	public static ShootCore share;
	/// <summary>
	/// Minimum swipe length in pixels. calculateFactors rescales it from screen height.
	/// </summary>
	public float minDistance = 100;

	public float _ballControlLimit = 0;
	protected Vector3 beginPos;

	//True is shoot
	protected bool _isShoot = false;
	public Rigidbody _ball;

	public AnimationCurve _curve;

	//Reference for main camera
	protected Camera _mainCam;

	//True , that player can control the ball
	public bool _isShooting = false;
	public bool _canControlBall = false;

	public Transform _ringTrans;

	//Form of screen size
	public float screenWidth, screenHeight;

	private Vector3 _curPos;

	public float angle;

	public float _speedZMin = 18;

	public float _speedZMax = 30;

	/// <summary>
	/// calculateFactors divides these by screen size to get the per-pixel factors below. factorDown
	/// is not recomputed and keeps its inspector value.
	/// </summary>
	protected float factorUpConstant = 16.320002f;
	protected float factorDownConstant = 5.76f;
	protected float factorLeftRightConstant = 15.039999f;

	public float factorUp = 0.012f;
	public float factorDown = 0.003f;
	public float factorLeftRight = 0.025f;

	public float factorLeftRightMultiply = 0.8f;

	public float _zVelocity = 10;
	public float _yVelocity = 10;

	public float _distanceMinZ = 1;
	public float _distanceMaxZ = 6;

	public float _distanceMinX = -6;
	public float _distanceMaxX = 6;


	public bool _enableTouch = true;

	protected ScreenOrientation orientation;

	protected Transform _ballParent;

	protected RaycastHit _hit;

	/// <summary>
	/// Negative distance along the ball parent's z axis, set by reset and used for placement and
	/// forward speed.
	/// </summary>
	private float _ballPositionZ = -22;
	private float _ballPositionX;

	public void enableTouch()
	{
		this._enableTouch = true;
	}

	public void disableTouch()
	{
		// Waits for the end of the frame, so input already read this frame is still handled.
		StartCoroutine(_disableTouch());
	}

	IEnumerator _disableTouch()
	{
		yield return new WaitForEndOfFrame();
		this._enableTouch = false;
	}

	public float BallPositionZ { 
		get {
			return this._ballPositionZ; 
		
		}
		set
		{
			this._ballPositionZ = value;

		}
	}

	public float BallPositionX { 
		get {
			return this._ballPositionX; 

		}
		set
		{
			this._ballPositionX = value;

		}
	}


	#region override unity function

	/// <summary>
	/// Needs _ball assigned and parented, because its parent's frame is used for every velocity
	/// conversion.
	/// </summary>
	void Awake()
	{
		share = this;
		this._isShooting = true;
		this._ballParent = this._ball.transform.parent;
	}
		
	void Start()
	{
		// A fixed step of 0.008 s gives 125 physics steps per second. A slow frame is capped at
		// 0.2 s of simulated time.
		Time.maximumDeltaTime = 0.2f;
		Time.fixedDeltaTime = 0.008f;

		this.orientation = Screen.orientation;
		this.calculateFactors();
		this.reset ();

	}

	public void calculateFactors()
	{
		this.screenHeight = Screen.height;
		this.screenWidth = Screen.width;
		// For example, a 1920 px tall screen gives 100 * 1920 / 960 = 200 px. factorUp becomes
		// 16.32 / 1920 = 0.0085.
		this.minDistance = 100 * screenHeight / 960;
		this.factorUp = factorUpConstant / this.screenHeight;
		this.factorLeftRight = factorLeftRightConstant / this.screenWidth;
		Debug.Log("Orientation : " + orientation + "\t Screen height = " + this.screenHeight + "\t Screen width = " + this.screenWidth + "\t factorUp = " + this.factorUp + "\t factorDown = " + this.factorDown + "\t factorLeftRight = " + this.factorLeftRight + "\t minDistance = " + this.minDistance);
	}

	void Update()
	{
		if (this._isShooting)
		{
			// Input is ignored while in the tutorial or while touch is disabled, but the velocity
			// hold below still runs.
			if (this._enableTouch && !_isInTutorial)
			{
				if (Input.GetMouseButtonDown(0))
				{
					this.mouseBegin(Input.mousePosition);
				}
				else if (Input.GetMouseButton(0))
				{
					this.mouseMove(Input.mousePosition);
				}
				else if (Input.GetMouseButtonUp(0))
				{
					this.mouseEnd();
				}
			}



			if (this._isShoot)
			{
				// keep the ball's forward velocity along z
				Vector3 localVelocity = this._ballParent.InverseTransformDirection(this._ball.velocity);
				// Only the forward component is overwritten. Gravity still acts on the other
				// components, so the arc keeps a constant horizontal pace along the parent's z
				// axis.
				localVelocity.z = this._zVelocity;
				this._ball.velocity = this._ballParent.TransformDirection(localVelocity);
			}
		}
	}

	#endregion

	public void mouseBegin(Vector3 pos)
	{
		this.beginPos = pos;
	}

	public void mouseEnd()
	{
	}

	public void mouseMove(Vector3 pos)
	{
		// Skips frames where the pointer did not move.
		if (this._curPos != pos)
		{
			this._curPos = pos;

			Vector3 dPos = (this._curPos - this.beginPos);

			if (!this._isShoot)
			{
				// A shot needs an upward swipe of at least minDistance px from beginPos. Once
				// _isShoot is set, later moves do nothing until reset.
				if (dPos.y > 0 && dPos.magnitude >= this.minDistance)
				{
		
					// Casts up to 100 units through the pointer. Hitting an object tagged
					// BasketBall cancels the launch for this move, and a later move can retry.
					if (Physics.Raycast(Camera.main.ScreenPointToRay(this._curPos), out this._hit, 100))
					{
						if (_hit.transform.tag.Equals("BasketBall"))
							return;
						
						this._isShoot = true;
						this._ball.isKinematic = false;
						Vector3 target = this._hit.point;
						target = this._ball.transform.InverseTransformPoint(target);

						// The hit point is flattened into the ball's horizontal plane so only its
						// direction matters.
						target.y = 0;

						Vector3 dir = target;
						dir.Normalize();
						// This is the angle from the forward z axis toward x. Straight ahead
						// (0,0,1) gives 90 - 90 = 0. A hit at (1,0,1) gives 90 - 45 = 45.
						float angle = 90 - Mathf.Atan2(dir.z, dir.x) * Mathf.Rad2Deg;


						// At 45 degrees, tan is 1, so sideways speed equals _zVelocity and the
						// ball heads toward the hit point.
						float xVelocity = _zVelocity * Mathf.Tan(angle * Mathf.Deg2Rad);

						// velocity is transformed from local coordinates
						this._ball.velocity =  this._ballParent.TransformDirection(new Vector3(xVelocity, _yVelocity, _zVelocity));
						// Gives backspin around x, using _yVelocity as its rate.
						this._ball.angularVelocity = new Vector3(_yVelocity,0,0);
					}
				}
			}
		}
	}

	protected  void LateUpdate()
	{

		// A changed height, for example after rotating the device, triggers a recompute of the
		// factors.
		if (this.screenHeight != Screen.height)
		{
			this.orientation = Screen.orientation;
			this.calculateFactors();
		}
	}

	void FixedUpdate()
	{
		// cache ball velocity
		ballVelocity = _ball.velocity;		

	}

	/// <summary>
	/// Reacts to collisions reported on this component's own object. Hitting the floor ends the
	/// shot, and reset starts a new one.
	/// </summary>
	protected  void OnCollisionEnter(Collision other)
	{
		string otherTag = other.gameObject.tag;
		if (otherTag.Equals("Floor"))
		{
			this._isShooting = false;
			this.reset();
		}
	}
		#region function of logic

	public virtual void reset()
	{
		// With the default ranges, x falls in [-6, 6] and z in [-6, -1], so the ball always starts
		// behind the origin.
		reset(-UnityEngine.Random.Range(_distanceMinX, _distanceMaxX), -UnityEngine.Random.Range(_distanceMinZ, _distanceMaxZ));
	}
	/// <summary>
	/// Returns the ball to a kinematic, still state before placing it. This keeps physics from
	/// moving it until the next launch.
	/// </summary>
	public virtual void reset(float x, float z)
	{
		Debug.Log(string.Format("<color=#c3ff55>Reset Ball Pos, x = {0}, z = {1}</color>", x, z));
		this.BallPositionX = x;
		this.BallPositionZ = z;

		this._canControlBall = true;
		this._isShoot = false;
		this._isShooting = true;
		this._ball.isKinematic = true;
		this._ball.velocity = Vector3.zero;
		this._ball.angularVelocity = Vector3.zero;

		// reset ball angle
		this._ball.transform.localEulerAngles = Vector3.zero;
		
		Vector3 target = new Vector3(BallPositionX, 0, BallPositionZ);
		Vector3 dir = -target;
		dir.Normalize();
		float angle = Mathf.Atan2 (dir.z, dir.x);
		// The parent is turned to face from (x, z) toward the origin. For x = 0 and z = -4, dir is
		// (0, 0, 1), atan2 gives 90 degrees, and the parent angle is 0.
		float ballParentAngle = 90 - angle * Mathf.Rad2Deg;
		
		// calculate parentAngle along ball target direction when reset
		this._ball.transform.parent.localEulerAngles = new Vector3 (0,ballParentAngle,0);
		// Only z is applied to the position. x takes effect through the parent's rotation.
		this._ball.transform.localPosition = new Vector3(0, 0, this.BallPositionZ);

		// calculate zVelocity, yVelocity for a valid trajectory of the ball

		this._zVelocity = Mathf.Abs(_ball.transform.localPosition.z) / _flyTime;
		// Solves h = v*t + g*t*t/2 for v so the ball reaches ring height after _flyTime. With z =
		// -4, t = 2, ring y = 3 and g = -9.81, this gives _zVelocity 2 and _yVelocity (3 + 19.62)
		// / 2 = 11.31.
		this._yVelocity = (_ringTrans.localPosition.y - 0.5f * Physics.gravity.y * _flyTime * _flyTime) / _flyTime;
	}
	#endregion

	// flying time
	public float _flyTime = 2;
	// for effect
	public TrailRenderer _effect;

	public Camera _2DCamera;

	/// <summary>
	/// FixedUpdate writes this after every physics step.
	/// </summary>
	public Vector3 ballVelocity;

	public bool _isInTutorial;
}
