/*
 * Drives the game camera through three behaviours: easing toward the hoop target, turning to
 * follow a drag, and flying along curves toward a point near the ring after a shot. Drag input in
 * UpdateCamera counts only while both the camera and the ball are ready. Ball readiness comes from
 * ShootTest.EventBallIsReady and the rest position from ShootTest.EventCameraPosChange. LookAtBall
 * starts the flight and clears ready, and reset puts the camera back at the rest position facing
 * the hoop and sets ready again. FixedUpdate runs whichever smoothing flags are set, plus ResetPos
 * when _reset is on.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class MainCameraCore : MonoBehaviour
{
    public static MainCameraCore share;

    public Transform _ball;
    public Transform _lookAtTarget;
    public AnimationCurve _curve;
    public AnimationCurve _movePath;
    [Header("angle = r/w * horizantalDeg")]
    public float _horizantalDeg = 45; // 左右活动范围
    /// <summary>
    /// Pitch range in degrees for a full-screen vertical drag, applied to the clamped drag fraction
    /// in mouseMove.
    /// </summary>
    public float _verticalDeg = 30;
    public float damping = 6;
    private Vector3 _touchBeginPos;
    private Vector3 _touchCurPos;
    private bool _isLookAtBall;
    private bool _isLookAtHoop = true;
    private Vector3 _startPos;
    private Quaternion _startRotation;
    private bool _cameraIsReady;
    private bool _ballIsReady;
    private Transform _ringTrans;
    private Vector3 _cameraEndPos;
    public float _moveSpeed;
    private float _dt;
    public Vector3 _deltaPos;
    public bool _reset;

    /// <summary>
    /// Raised with true by SmoothMove and with false by LookAtBall; the empty default makes raising
    /// it safe with no listeners.
    /// </summary>
    public static Action<bool> EventCameraReady = a =>
    {

    };

    private void Awake()
    {
        share = this;
    }

    private void OnEnable()
    {
        ShootTest.EventCameraPosChange += OnCameraPosChange;
        ShootTest.EventBallIsReady += OnBallIsReady;
    }

    private void OnDisable()
    {
        ShootTest.EventCameraPosChange -= OnCameraPosChange;
        ShootTest.EventBallIsReady -= OnBallIsReady;
    }

    /// <summary>
    /// Not a Unity message, so it acts only when other code calls it.
    /// </summary>
    public void UpdateCamera()
    {
        // 相机同时 准备好 和球准备好状态
        if (_cameraIsReady && _ballIsReady)
        {
            if (Input.GetMouseButtonDown(0))
            {
                mouseBegin(Input.mousePosition);
            }
            else if (Input.GetMouseButton(0))
            {
                mouseMove(Input.mousePosition);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                mouseEnd();
            }
        }
        else if (Input.GetMouseButton(0))
        {
            _touchBeginPos = _touchCurPos = Input.mousePosition;
        }
    }

    private void FixedUpdate()
    {
        if (_isLookAtHoop)
        {
            SmoothLookAtHoop();
        }

        if (_isLookAtBall)
        {
            SmoothLookAtBall();
        }

        if (_reset)
        {
            ResetPos();
        }
    }

    public void mouseBegin(Vector3 pos)
    {
        _touchBeginPos = _touchCurPos = pos;
    }

    public void mouseEnd()
    {
        // Collapses the drag and hands rotation back to the hoop follow in FixedUpdate.
        _touchBeginPos = _touchCurPos;
        _isLookAtHoop = true;
    }

    public void mouseMove(Vector3 pos)
    {
        _isLookAtHoop = false;
        _touchCurPos = pos;

        // Leaving the screen ends the drag as if the button were released.
        if (pos.x > Screen.width || pos.x < 0 || pos.y > Screen.height || pos.y < 0)
        {
            mouseEnd();
            return;
        }

        var d = (_touchCurPos - _touchBeginPos);

        // The drag is taken as a fraction of the screen, so crossing the full width turns by
        // _horizantalDeg. With 45, half the width gives 22.5 degrees of yaw. The vertical fraction
        // is clamped to -0.2..0.4, so with 30 the pitch offset spans +6 to -12 degrees, measured
        // from _startRotation.
        float xw = d.x / Screen.width;
        float yh = d.y / Screen.height;

        yh = Mathf.Clamp(yh, -0.2f, 0.4f);

        Quaternion r = Quaternion.Euler(_startRotation.eulerAngles + new Vector3(-yh * _verticalDeg, xw * _horizantalDeg, 0));
        // Only part of the way is covered each call, by damping times frame time, so the view lags
        // and settles.
        transform.rotation = Quaternion.Slerp(transform.rotation, r, damping * Time.deltaTime);
    }

    /// <summary>
    /// Places the camera at _startPos at once and marks it ready.
    /// </summary>
    public void SmoothMove()
    {
        _cameraIsReady = true;
        EventCameraReady(true);

        transform.position = _startPos;
    }

    public void SmoothLookAtHoop()
    {
        if (_lookAtTarget == null)
        {
            return;
        }

        Quaternion rotation = Quaternion.LookRotation(_lookAtTarget.transform.position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.fixedDeltaTime * damping);
    }

    /// <summary>
    /// Snaps to face the target and also turns the smooth hoop follow off, so after reset the
    /// follow stays off until a drag ends.
    /// </summary>
    public void LookAtHoop()
    {
        _isLookAtHoop = false;

        if (_lookAtTarget == null)
        {
            return;
        }

        Quaternion rotation = Quaternion.LookRotation(_lookAtTarget.transform.position - transform.position);
        transform.rotation = rotation;
    }

    /// <summary>
    /// The guard checks _ball, but aim and path use _ringTrans, so SetRing must have run before
    /// LookAtBall turns this on.
    /// </summary>
    public void SmoothLookAtBall()
    {
        if (_ball == null)
        {
            return;
        }

        Quaternion rotation = Quaternion.LookRotation(_ringTrans.transform.position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.fixedDeltaTime * _moveSpeed);

        // _dt counts seconds since LookAtBall and drives _curve.
        _dt += Time.fixedDeltaTime;
        Vector3 endpos = _cameraEndPos;
        Transform parent = _ringTrans.parent;
        // convert world
        endpos = parent.transform.TransformPoint(endpos);
        Vector3 deltaDest = endpos - _startPos;
        // x and z move by _curve's output as a share of the full offset from _startPos. y runs
        // that output through _movePath as well, so the height can arc differently. A curve value
        // of 0.5 puts x and z halfway.
        float x = Mathf.Lerp(0, deltaDest.x, _curve.Evaluate(_dt));
        float y = Mathf.Lerp(0, deltaDest.y, _movePath.Evaluate(_curve.Evaluate(_dt)));
        float z = Mathf.Lerp(0, deltaDest.z, _curve.Evaluate(_dt));

        transform.position = _startPos + new Vector3(x, y, z);
    }

    public void Shake()
    {
        _isLookAtBall = false;
        // Dips 0.15 down and back over two 0.15-second yoyo loops. The ball follow is paused
        // meanwhile and turned back on when the tween completes.
        transform.DOBlendableLocalMoveBy(new Vector3(0, -0.15f, 0), 0.15f).SetLoops(2, LoopType.Yoyo)
            .SetEase(Ease.OutQuad).OnComplete(() =>
            {
                _isLookAtBall = true;
            });
    }

    public void reset()
    {
        _isLookAtHoop = true;
        _isLookAtBall = false;
        SmoothMove();
        LookAtHoop();
    }

    public bool IsReady()
    {
        return _cameraIsReady;
    }

    public void LookAtBall()
    {
        _dt = 0;
        _isLookAtHoop = false;
        _isLookAtBall = true;
        _cameraIsReady = false;
        EventCameraReady(false);
    }

    void OnCameraPosChange(Vector3 pos)
    {
        _startPos = pos;
        // Needs _lookAtTarget set beforehand, as it aims the rest rotation at it.
        _startRotation = Quaternion.LookRotation(_lookAtTarget.transform.position - _startPos);
    }

    void OnBallIsReady(bool isReady)
    {
        _ballIsReady = isReady;
    }

    public void SetLookBall(Transform ball)
    {
        _ball = ball;
    }

    public void SetLookDefault(Transform hoopTarget)
    {
        _lookAtTarget = hoopTarget;
    }

    public void SetRing(Transform ring)
    {
        _ringTrans = ring;
        // The end point sits 0.8 above the ring's local height and 2.5 back along the parent's z
        // axis.
        _cameraEndPos = new Vector3(0, _ringTrans.localPosition.y + 0.8f, -2.5f);
    }

    public void ResetPos()
    {
        // Cleared first so that FixedUpdate runs this once per request.
        _reset = false;

        Vector3 ballPos = _ball.localPosition;
        // Keeps only the ball's depth, adds _deltaPos in the ball parent's space, and uses the
        // world result as the new rest position before reset.
        Vector3 depthPos = new Vector3(0, 0, ballPos.z);
        Vector3 localPos = depthPos + _deltaPos;
        Vector3 result = _ball.transform.parent.TransformPoint(localPos);
        OnCameraPosChange(result);
        MainCameraCore.share.reset();
    }
}
