/*
 * Computer shooter built on ShootBase. On game start and after every reposition it waits
 * _shootDelayTime. Then, if the game is running, not timed out and no shot is in flight, it fires
 * the current ball with a random yaw offset. It marks itself as competitor, takes a ball from the
 * pool in Init and ClearBalls, and reports goals and failures through ShootBase's static events.
 */
using UnityEngine;
using System.Collections;

public class ShootAI : ShootBase
{
    public float _shootDelayTime = 0.8f;
    public float _shootOffset = 5;


    void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// new hides the base methods, and calling base keeps the ball collision subscriptions in
    /// place.
    /// </summary>
    new void OnEnable()
    {
        base.OnEnable();
        GameController.EventGameStart += OnGameStart;

    }


    new void OnDisable()
    {
        base.OnDisable();
        GameController.EventGameStart -= OnGameStart;
    }

    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    public override void Init()
    {
        base.Init();
        _shootorType = ShootorType.COMPETITOR;
        PoolBall();
    }

    void OnGameStart(bool isStart)
    {
        // Only a change from not started to started begins the wait, so repeated start notices do
        // not queue extra shots.
        if (isStart && !_gameStart)
        {
            StartCoroutine(WaitShoot());
        }
        _gameStart = isStart;
    }

    public override void ResetPos(ShootPoint pos, PositionDirection dir)
    {
        base.ResetPos(pos, dir);
        ResetBall();
        StartCoroutine(WaitShoot());
    }

    void ResetBall()
    {
        // Kinematic with zero motion, so the ball sits still at _shootPoint until AutoShoot
        // releases it.
        _ballRigidbody.isKinematic = true;
        _ballRigidbody.velocity = Vector3.zero;
        _ballRigidbody.angularVelocity = Vector3.zero;
        _currentBall.transform.localEulerAngles = Vector3.zero;
        _currentBall.transform.position = _shootPoint;
        _currentBall.gameObject.SetActive(true);
    }

    IEnumerator WaitShoot()
    {
        yield return new WaitForSeconds(_shootDelayTime);
        if (_gameStart && !_controller.IsTimeOut())
        {
            if (!_isShooting)
            {
                AutoShoot();
            }
        }
    }

    void AutoShoot()
    {
        ShootReset();
        EventShoot(this);

        _ballRigidbody.isKinematic = false;
        // The yaw offset lies within plus or minus _shootOffset degrees; the default 5 allows up
        // to 5 either way.
        Quaternion offsetVector = Quaternion.Euler(new Vector3(0, Random.Range(-_shootOffset, _shootOffset), 0));
        _currentBall.transform.localRotation = offsetVector;

        // Sideways speed is forward speed times the tangent of the yaw, so the ball follows its
        // rotated heading.
        float xVelocity = _zVelocity * Mathf.Tan(_currentBall.transform.localEulerAngles.y * Mathf.Deg2Rad);
        // Solves h = v t + g t²/2 for v so the ball rises by the height difference in _flyTime. A
        // 2 unit rise over 1.2 s with g -9.81 gives (2 + 7.06)/1.2 ≈ 7.55.
        float yVelocity = (_ringTrans.localPosition.y - _currentBall.transform.localPosition.y - 0.5f * Physics.gravity.y * _flyTime * _flyTime) / _flyTime;

        _ballRigidbody.velocity = transform.TransformDirection(new Vector3(xVelocity, yVelocity, _zVelocity));
        // Spins the ball about its own x axis at _yVelocity.
        _ballRigidbody.angularVelocity = _currentBall.transform.TransformDirection(new Vector3(_yVelocity, 0, 0));
    }

    public override void ClearBalls()
    {
        base.ClearBalls();
        PoolBall();
    }

    public override void OnGoal(GoalType type)
    {
        base.OnGoal(type);
        EventOnGoal(type, this);
    }

    public override void OnFail()
    {
        base.OnFail();
        EventOnFail(this);
    }
}
