/*
 * Shared shooting logic for a shooter and its pool of balls. Collision and trigger reports from
 * every BallCore arrive through static events and are filtered to the current ball. A floor hit
 * during a shot without a goal, or the ball resting on PlayZone, counts as a failure. Passing
 * trigger1 and then trigger2 counts as a goal, typed by whether the board or the ring was touched.
 * ResetPos derives flight time, forward speed and aim from the shooting point, and ShootReset arms
 * a shot. After a goal or failure the next inactive ball is taken from the pool, or a new one is
 * made.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShootBase : MonoBehaviour
{
    /// <summary>
    /// Empty default handlers, so raising these with no subscribers is harmless.
    /// </summary>
    public static Action<GoalType, ShootBase> EventOnGoal = (a, b) =>
    {
    };

    public static Action<ShootBase> EventOnFail = a =>
    {
    };

    public static Action<ShootBase> EventShoot = a =>
    {

    };

    protected ShootorType _shootorType;
    /// <summary>
    /// CLEAR means no board or ring contact yet in this shot. Board sets HOOP, and ring sets NORMAL
    /// only from CLEAR, so a board touch wins.
    /// </summary>
    protected GoalType _goalType = GoalType.CLEAR;
    protected bool _gameStart;
    protected bool _passed1, _onGoal;
    public float _zVelocity = 10, _yVelocity = 10;
    public float _distanceMinZ = 1, _distanceMaxZ = 7.17f, _ballRadius = 0.13f;
    /// <summary>
    /// _flyTime is replaced in ResetPos by a value between _flyTimeMin at _distanceMinZ and
    /// _flyTimeMax at _distanceMaxZ.
    /// </summary>
    public float _flyTime = 2, _flyTimeMin = 1.1f, _flyTimeMax = 1.5f;
    protected bool _isShooting;
    protected bool _ballFire;
    protected Vector3 _shootPoint;
    protected Transform _ballParent;
    protected List<GameObject> _balls;
    public BallCore _currentBall;
    protected BallProfile _ballProfile;
    public Material _ballMat;
    protected Rigidbody _ballRigidbody;
    public GameObject _ballPrefab;


    public GameController _controller;
    public Transform _ringTrans;
    public float damping = 8;
    public ShootorType SType
    {
        get
        {
            return _shootorType;
        }
    }

    public bool BallIsShooting
    {
        get
        {
            return _isShooting;
        }
    }

    public bool BallFire
    {
        get
        {
            return _ballFire;
        }
        // Requires _currentBall to be set, since the flag is passed straight to it.
        set
        {
            _ballFire = value;
            _currentBall.BallFire(_ballFire);
        }
    }

    protected void OnGameStart(bool isStart)
    {
        _gameStart = isStart;
    }

    /// <summary>
    /// Each subscribed shooter hears every ball, which is why the Ball handlers drop reports not
    /// from the current ball.
    /// </summary>
    protected void OnEnable()
    {
        BallCore.EventOnCollisionEnter += BallOnCollisionEnter;
        BallCore.EventOnTriggerEnter += BallOnTriggerEnter;
        BallCore.EventOnCollisionStay += BallOnCollisionStay;
    }

    protected void OnDisable()
    {
        BallCore.EventOnCollisionEnter -= BallOnCollisionEnter;
        BallCore.EventOnTriggerEnter -= BallOnTriggerEnter;
        BallCore.EventOnCollisionStay -= BallOnCollisionStay;
    }

    protected void Awake()
    {
        _balls = new List<GameObject>();
    }

    protected void Start()
    {
    }

    public virtual void Init()
    {
        _controller = GameController.share;
    }

    protected void BallOnCollisionEnter(BallCore ball, Collision other)
    {
        if (ball != _currentBall)
        {
            return;
        }

        OnCollisionEnter(other);
    }

    protected void BallOnCollisionStay(BallCore ball, Collision other)
    {
        if (ball != _currentBall)
        {
            return;
        }

        OnCollisionStay(other);
    }

    protected void BallOnTriggerEnter(BallCore ball, Collider other)
    {
        if (ball != _currentBall)
        {
            return;
        }

        OnTriggerEnter(other);
    }

    protected void OnCollisionEnter(Collision other)
    {
        // Hoop Check
        if (other.gameObject.CompareTag("Floor"))
        {
            _currentBall.PlayRandomClip(GameSoundController.share.ballImpactFloor, 1f);
            // Clearing _isShooting makes the floor end a shot only once, and a shot that already
            // scored is not also failed.
            if (_isShooting)
            {
                _isShooting = false;
                if (!_onGoal)
                {
                    OnFail();
                }
            }
        }
        else if (other.gameObject.CompareTag("Board"))
        {
            _goalType = GoalType.HOOP;
            _currentBall.PlayRandomClip(GameSoundController.share.ballImpactHoop, 1f);
            HoopCore.share.PlayHitEffect();
        }
        else if (other.gameObject.CompareTag("ring"))
        {
            if (_goalType == GoalType.CLEAR)
            {
                _goalType = GoalType.NORMAL;
            }

            _currentBall.PlayRandomClip(GameSoundController.share.ballImpactRing, 0.2f);
        }

    }

    protected void OnCollisionStay(Collision other)
    {
        if (other.gameObject.name == "PlayZone")
        {
            float speed = Mathf.Abs(_ballRigidbody.velocity.magnitude);
            // A nearly still ball on PlayZone ends the shot as a miss and is dropped.
            if (speed < 0.05f)
            {
                _isShooting = false;
                _currentBall.SetDropDown();
                OnFail();
            }
        }
    }

    protected void OnTriggerEnter(Collider other)
    {
        switch (other.gameObject.name)
        {
            case "trigger1":
                _passed1 = true;
                break;
            case "trigger2":
                // Each entry cuts speed to a third. A goal counts only if trigger1 was passed
                // earlier in this shot; otherwise the ball just slows.
                _ballRigidbody.velocity /= 3;
                if (_passed1)
                {
                    _onGoal = true;
                    _isShooting = false;
                    _currentBall.PlayRandomClip(GameSoundController.share.ballImpactNet, 1f);
                    OnGoal(_goalType);
                }
                break;
        }
    }

    /// <summary>
    /// Must run before each shot so the last shot's contact type and trigger flags do not carry
    /// over.
    /// </summary>
    protected void ShootReset()
    {
        _goalType = GoalType.CLEAR;
        _passed1 = false;
        _onGoal = false;
        _isShooting = true;
    }

    public virtual void ResetPos()
    {
    }

    public virtual void ResetPos(ShootPoint pos)
    {
    }

    public virtual void ResetPos(ShootPoint pos, PositionDirection dir)
    {
        // Linear map from distance to flight time. With the defaults k ≈ 0.0648 and b ≈ 1.035, so
        // z = 4 gives about 1.29 s and a forward speed of 4/1.29 ≈ 3.1.
        float k = (_flyTimeMin - _flyTimeMax) / (_distanceMinZ - _distanceMaxZ);
        float b = _flyTimeMax - k * _distanceMaxZ;
        _flyTime = k * pos.z + b;

        _zVelocity = pos.z / _flyTime;

        // The angle at distance z that spans a chord of one ball diameter: cos θ = 1 - 2r²/z².
        // With r 0.13 and z 4 that is about 3.7 degrees.
        float angle = Mathf.Acos(1 - 2 * _ballRadius * _ballRadius / (pos.z * pos.z)) * Mathf.Rad2Deg;

        // RIGHT subtracts that angle from the point's own angle, LEFT adds it, and any other
        // direction uses the point's angle alone.
        if (dir == PositionDirection.RIGHT)
        {
            angle = pos.angle - angle;
        }
        else if (dir == PositionDirection.LEFT)
        {
            angle = pos.angle + angle;
        }
        else
        {
            angle = pos.angle;
        }

        transform.localEulerAngles = new Vector3(0, angle, 0);
        // The shooting point lies pos.z behind the shooter along its rotated z axis, in world
        // space.
        Vector3 position = new Vector3(0, 0, -pos.z);
        _shootPoint = transform.TransformPoint(position);
    }

    public void SetController(GameController controller)
    {
        _controller = controller;
    }

    protected void PoolBall()
    {
        for (int i = 0; i < _balls.Count; ++i)
        {
            // Reuses the first inactive ball, left inactive and kinematic. If none is free,
            // addBall creates one and calls back here, which then finds it.
            if (!_balls[i].gameObject.activeSelf)
            {
                _currentBall = _balls[i].GetComponent<BallCore>();
                _currentBall.BallFire(_ballFire);
                _ballRigidbody = _currentBall.GetComponent<Rigidbody>();
                _ballRigidbody.isKinematic = true;
                return;
            }
        }

        addBall();
    }

    protected void addBall()
    {
        // New balls start inactive under this shooter, take _ballMat if set, and register with the
        // net so the cloth reacts to them.
        GameObject ball = Instantiate(_ballPrefab);
        ball.SetActive(false);
        ball.transform.parent = transform;
        _balls.Add(ball);

        if (_ballMat != null)
        {
            ball.GetComponent<MeshRenderer>().material = _ballMat;
        }

        NetCore.share.addBallCollider2Net(ball.GetComponent<SphereCollider>());

        PoolBall();
    }

    public virtual void ClearBalls()
    {
        // _currentBall still refers to a destroyed ball until PoolBall runs again, as ShootAI's
        // override does.
        foreach (GameObject g in _balls)
        {
            Destroy(g);
        }

        _balls.Clear();
    }

    /// <summary>
    /// Goal and failure both just move on to a fresh ball; ShootAI adds the event raising in its
    /// overrides.
    /// </summary>
    public virtual void OnGoal(GoalType type)
    {
        PoolBall();
    }

    public virtual void OnFail()
    {
        PoolBall();
    }
}
