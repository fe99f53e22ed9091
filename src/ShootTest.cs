/*
 * Drives the player's shots on top of ShootBase. Input is read only while a ball rests at the
 * shoot point and the camera reports ready. Dragging lifts and turns the ball toward the pointer.
 * Releasing after a long enough upward drag launches it on an arc sized to reach ring height in
 * _flyTime. After a shot, ResetPos moves the shooter and the camera. A coroutine then waits for
 * the camera before ResetBall tweens a new ball into place. Static events tell other code about
 * camera position and ball readiness.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// Player shoot logic
/// </summary>
public class ShootTest : ShootBase
{
	void Awake()
	{
		base.Awake ();
	}

	/// <summary>
	/// Subscriptions here are matched by removals in OnDisable, so a disabled shooter leaves no
	/// handlers on the static events.
	/// </summary>
	void OnEnable()
	{
		base.OnEnable ();

		MainCameraCore.EventCameraReady += OnCameraIsReady;

		GameController.EventGameStart += OnGameStart;
	}

	void OnDisable()
	{
		base.OnDisable ();

		MainCameraCore.EventCameraReady -= OnCameraIsReady;

		GameController.EventGameStart -= OnGameStart;
	}

	void OnCameraIsReady(bool isReady)
	{
		_cameraIsReady = isReady;
	}

	/// <summary>
	/// PoolBall must run before the camera calls, because they read _currentBall.
	/// </summary>
	public override void Init ()
	{
		base.Init ();
		this._shootorType = ShootorType.PLAYER;
		this._ballProfile = Ball.GetProfile(GlobalData.share.UsingBall);
		_ballMat = this._ballProfile.mat;
		
		this.PoolBall();

		MainCameraCore.share.SetLookDefault(_cameraDefaultLook);
		MainCameraCore.share.SetLookBall(this._currentBall.transform);
		MainCameraCore.share.SetRing(_ringTrans);
	}

	void Start ()
	{
		base.Start ();


	}


	bool _ballIsReady = false;
	bool _cameraIsReady = false;

	#region shoot logic
	void Update ()
	{
		// Both flags must be true before input drives the ball.
		if (_ballIsReady && _cameraIsReady)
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
				this.mouseEnd(Input.mousePosition);
			}

		}
		else
		{
			// While not ready, a held pointer keeps moving the drag origin. The drag is then
			// measured only from the moment input is accepted.
			if (Input.GetMouseButton(0))
				_beginPos = Input.mousePosition;
		}

		// The camera is updated every frame, whether or not input is accepted.
		MainCameraCore.share.UpdateCamera();
	}

	// shoot logic
	private Vector3 _beginPos;
	private Vector3 _curPos;


	public void mouseBegin(Vector3 pos)
	{
		_beginPos = _curPos = pos;
	}

	public void mouseMove(Vector3 pos)
	{
		_curPos = pos;
		// Leaving the screen cancels the drag and sends the ball back.
		if (pos.x > Screen.width || pos.x < 0 || pos.y > Screen.height || pos.y < 0)
		{
			this.BallResetPos();
			return;
		}
	
		Vector3 dPos = (_curPos - _beginPos);
		// py is the drag as a fraction of screen height. A 240 px drag on a 960 px screen gives py
		// 0.25, clamped to 0.2. With the default constant, that gives a lift of 0.1.
		float py = dPos.y / Screen.height;
		float p2 = Mathf.Clamp(py, -0.2f, 0.2f);
		float h = p2 * _verticalMoveConstant;
		
		// Eases the ball toward the lifted shoot point rather than snapping to it.
		this._currentBall.transform.position = Vector3.Lerp(this._currentBall.transform.position, this._shootPoint + new Vector3(0, h, 0), this.damping * Time.deltaTime);
		
		// Layer mask 1 restricts the ray to the Default layer.
		if (Physics.Raycast(Camera.main.ScreenPointToRay(pos), out _hit, 100, 1))
		{
			Debug.DrawLine(Camera.main.ScreenToWorldPoint(pos), _hit.point);
			
			Vector3 target = _hit.point;
			target = this._currentBall.transform.InverseTransformPoint(target);
			target.y = 0;
			
			Vector3 dir = target;
			dir.Normalize();
			float angle = 90 - Mathf.Atan2(dir.z, dir.x) * Mathf.Rad2Deg;
			// The hit is in the ball's own rotated frame, so its current yaw is added to get the
			// parent-frame angle.
			angle += this._currentBall.transform.localRotation.eulerAngles.y;
			
			// Pitch follows the unclamped drag. py 0.25 with 30 degrees gives -7.5.
			Quaternion targetRot = Quaternion.Euler(new Vector3(-py * _rotateVerticalDeg, angle, 0));
			this._currentBall.transform.localRotation = Quaternion.Slerp(this._currentBall.transform.localRotation, targetRot, this.damping * Time.deltaTime);
			
		}
	}

	public void mouseEnd(Vector3 pos)
	{
		_curPos = pos;
		if (pos.x > Screen.width || pos.x < 0 || pos.y > Screen.height || pos.y < 0)
		{
			this.BallResetPos();
			return;
		}

		Vector3 dPos = (_curPos - _beginPos);
		float py = dPos.y / Screen.height;
		
		// A ball speed of 120 adds 0.2 to _forceFactor, while 100 adds nothing. During the guide,
		// the ball's speed is ignored.
		float multiPow = this._forceFactor + (this._ballProfile.speed / 100f - 1f);
		
		// The guide flag counts as on when the key has never been saved.
		if (PlayerPrefs.GetInt("New_Guide", 1) == 1)
		{
			multiPow = this._forceFactor;
		}

		if (py > 0.1f && this._gameStart && !_controller.IsTimeOut() && !this._controller.IsPause)
		{
			// Drags of more than 0.2 of screen height add forward speed. Drags between 0.1 and 0.2
			// subtract from it. For example, py 0.3 with multiPow 1.2 adds 0.12.
			this._zVelocity += (py - 0.2f) * multiPow;
			this.Shoot();
		}
		else
		{
			this.BallResetPos();
		}
	}

	/// <summary>
	/// Rebasing the origin to the current pointer makes the next drag start from zero.
	/// </summary>
	private void BallResetPos()
	{
		this._beginPos = this._curPos;
		
		if (this._ballIsReady)
			this.BallMoveBack();
	}

	private void Shoot()
	{
		GameSoundController.share.PlayShootBall();
		ShootReset();

		// shoot begin
		EventShoot(this);

		// Clearing readiness here blocks input until ResetBall's tween finishes.
		this._ballIsReady = false;
		EventBallIsReady(false);

		// shoot angle

		float angleOffset = 0;
		if (PlayerPrefs.GetInt("New_Guide", 1) == 1)
		{
			angleOffset = 0;
		}

		// localEulerAngles.y lies in [0, 360). Tan gives the same result for 350 as for -10, so
		// leftward aim still yields a negative sideways speed.
		float angle = this._currentBall.transform.localEulerAngles.y + angleOffset;

		float xVelocity = _zVelocity * Mathf.Tan(angle * Mathf.Deg2Rad);

		// calculate the vertical velocity for a valid trajectory of the ball

		Vector3 localPos = this._currentBall.transform.localPosition;
		float height = this._ringTrans.localPosition.y - localPos.y;
		// Same ballistic formula as ShootCore, but the height is measured from the ball's current
		// lift to the ring.
		float yVelocity = (height - 0.5f * Physics.gravity.y * _flyTime * _flyTime) / _flyTime;

		_ballRigidbody.isKinematic = false;
		// The velocity is set in this shooter's frame, and the spin around the ball's own x axis.
		_ballRigidbody.velocity = this.transform.TransformDirection(new Vector3(xVelocity, yVelocity, _zVelocity));
		_ballRigidbody.angularVelocity = _currentBall.transform.TransformDirection(new Vector3(_yVelocity, 0, 0));

		MainCameraCore.share.LookAtBall();
	}

	/// <summary>
	/// Eases back over 0.4 s while the rotation unwinds over 0.8 s.
	/// </summary>
	public void BallMoveBack()
	{
		_currentBall.transform.DOMove(this._shootPoint, 0.4f).SetEase(Ease.InExpo);
		_currentBall.transform.DOLocalRotate(Vector3.zero, 0.8f).SetEase(Ease.InExpo);
	}

	#endregion

	#region camera logic

	public Transform _cameraDefaultLook;

	public Vector3 _cameraDeltaPos;

	public static System.Action<Vector3> EventCameraPosChange = (a) => { };
	public static System.Action<bool> EventBallIsReady = (a) => { };

	public float _verticalMoveConstant = 0.5f;

	public float _rotateHorizontalDeg = 30;
	public float _rotateVerticalDeg = 30;

	public float _forceFactor = 1;
	#endregion
	public override void ResetPos()
	{
		ShootPoint point = new ShootPoint();
		// The integer overload excludes the maximum, so the angle is -70 to 69.
		point.angle = Random.Range(-70, 70);
		point.z = Random.Range(_distanceMinZ, _distanceMaxZ);

		// The random distance is then kept within 2 to 6.8.
		point.z = Mathf.Clamp(point.z, 2f, 6.8f);// zmax = 6.8

		this.ResetPos(point);
	}

	#region override logic

	public override void ResetPos(ShootPoint pos)
	{
		ResetPos(pos, PositionDirection.CENTER);
	}

	public override void ResetPos(ShootPoint pos, PositionDirection dir)
	{
		// After a goal, the reset is delayed so the goal can play out first.
		if (this._onGoal)
			this.StartCoroutine(WaitGoal(pos, dir));
		else
			ResetCamera(pos, dir);
	}

	/// <summary>
	/// Reset camera based on pos
	/// </summary>
	void ResetCamera(ShootPoint pos, PositionDirection dir)
	{
		base.ResetPos(pos, dir);

		// Places the camera behind the new shoot point by its distance, plus a fixed offset, in
		// this shooter's frame.
		Vector3 offset = new Vector3(0, 0, -pos.z);
		Vector3 dPos = offset + this._cameraDeltaPos;
		Vector3 worldPos = this.transform.TransformPoint(dPos);
		EventCameraPosChange(worldPos);

		MainCameraCore.share.reset();
		
		// Polls every physics step and stops once the camera is ready and no shot is in flight.
		this.StartCoroutine(CheckCameraResetStatus());
	}

	IEnumerator CheckCameraResetStatus()
	{
		while (true)
		{
			yield return new WaitForFixedUpdate();
			if (this._cameraIsReady && !this._isShooting)
			{
				this.ResetBall();
				break;
			}
		}
	}

	IEnumerator WaitGoal(ShootPoint pos, PositionDirection dir)
	{
		// WaitForSeconds counts scaled time, so 0.5 * timeScale is about half a real second for
		// any constant positive time scale.
		yield return new WaitForSeconds(0.5f * Time.timeScale);
		ResetCamera(pos, dir);
	}

	void ResetBall()
	{
		// The new ball appears 0.5 below the shoot point, in this shooter's frame, and rises into
		// place.
		Vector3 localPos = this.transform.InverseTransformPoint(this._shootPoint);
		
		_ballRigidbody.isKinematic = true;
		_ballRigidbody.velocity = Vector3.zero;
		_ballRigidbody.angularVelocity = Vector3.zero;

		_currentBall.transform.localEulerAngles = Vector3.zero;
		_currentBall.transform.localPosition = new Vector3(localPos.x, -0.5f, localPos.z);

		_currentBall.gameObject.SetActive(true);
		// Readiness is restored only when the rise completes.
		_currentBall.transform.DOMove(this._shootPoint, 0.5f).SetEase(Ease.InExpo).OnComplete(() =>
		{
			this._ballIsReady = true;
			EventBallIsReady(true);
		});
	}

	public override void ClearBalls()
	{
		base.ClearBalls();
		this.PoolBall();
		MainCameraCore.share.SetLookBall(this._currentBall.transform);
	}

	public override void OnGoal(GoalType type)
	{
		base.OnGoal(type);
		MainCameraCore.share.SetLookBall(this._currentBall.transform);

		ShootBase.EventOnGoal(type, this);

		comb++;
		// Cheers grow with the streak and top out at level 3. A 5-goal streak plays level 3.
		int cheerLevel = Mathf.Clamp(comb, 0, 3);
		GameSoundController.share.PlayCheers(cheerLevel);

		if (type == GoalType.CLEAR)
			MainCameraCore.share.Shake();
	}

	public override void OnFail()
	{
		base.OnFail();
		MainCameraCore.share.SetLookBall(this._currentBall.transform);

		ShootBase.EventOnFail(this);
		// A miss breaks the streak, so the next goal cheers at level 1.
		comb = 0;
	}
	#endregion

	#region logic flag

	private int comb;
	private RaycastHit _hit;
	#endregion
}
