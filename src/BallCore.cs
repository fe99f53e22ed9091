/*
 * Ball behaviour that passes its collision and trigger callbacks to static handlers and retires
 * itself after landing. The three static Actions start as empty lambdas, so raising them needs no
 * null check. A floor hit turns the fire off and sets dropDown, and from then on Update counts
 * time until the ball deactivates.
 */
using UnityEngine;
using System;

public class BallCore : MonoBehaviour {
    public GameObject fire;

    private float delayTimer = 0.0f;
    private bool dropDown = false;

    private AudioSource audioSource;

    // Use this for initialization
    private void Awake () {
        audioSource = GetComponent<AudioSource>();
        audioSource.volume = GlobalData.share.IsAudioOn() ? 1.0f : 0.0f;
    }

    // Use this for initialization
    private void Start() {
        ResetBall();
    }

    // Update is called once per frame
    private void Update() {
        if (dropDown) {
            FadeOut();
        }
    }

    public static Action<BallCore, Collision> EventOnCollisionEnter = (a, b) => { };
    public static Action<BallCore, Collider> EventOnTriggerEnter = (a, b) => { };
    public static Action<BallCore, Collision> EventOnCollisionStay = (a, b) => { };

    private void OnCollisionEnter(Collision other) {
        string tag = other.gameObject.tag;

        // Floor handling runs before EventOnCollisionEnter is raised, so subscribers already see
        // the fire switched off.
        if (tag.Equals("Floor")) {
            SetDropDown();
        }

        EventOnCollisionEnter(this, other);
    }

    private void OnTriggerEnter(Collider other) {
        EventOnTriggerEnter(this, other);
    }

    private void OnCollisionStay(Collision other) {
        EventOnCollisionStay(this, other);
    }

    public void SetDropDown() {
        dropDown = true;
        BallFire(false);
    }

    private void FadeOut() {
        delayTimer += Time.deltaTime;
        // More than 2 seconds after landing the ball is hidden. ResetBall also runs here because
        // Start runs only once per object, so a ball that is activated again starts with a cleared
        // timer.
        if (delayTimer > 2) {
            gameObject.SetActive(false);
            ResetBall();
        }
    }

    private void ResetBall() {
        dropDown = false;
        delayTimer = 0;
    }

    public void PlayRandomClip(AudioClip[] clips, float vol = 1.0f) {
        // Int Random.Range excludes its upper bound, so any index from 0 to clips.Length - 1 can
        // be picked; clips must not be empty.
        audioSource.PlayOneShot(clips[UnityEngine.Random.Range(0, clips.Length)], vol);
    }

    public void BallFire(bool f) {
        fire.SetActive(f);
    }
}
