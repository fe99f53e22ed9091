/*
 * Plays one-shot sound effects through a single AudioSource shared by every method, and mutes it
 * by setting the volume instead of stopping it. Awake publishes the static share. Start reads
 * GlobalData's audio switch and sets the volume to 1 or 0, so effects fired while muted still
 * play, silently. Each Play method calls CheckAudioStatus and then passes one clip to PlayOneShot;
 * the methods taking an int index into the matching clip array.
 */
using UnityEngine;

public class GameSoundController : MonoBehaviour {

	public static GameSoundController share;
    public AudioClip[] ballImpactFloor;
	public AudioClip[] ballImpactNet;
	public AudioClip[] ballImpactRing;
	public AudioClip[] ballImpactHoop;
	public AudioClip[] cheers;
	public AudioClip[] finding;
	public AudioClip[] jump;

	public AudioClip button;
	public AudioClip countDown;
	public AudioClip victory;
	public AudioClip defeat;
	public AudioClip fightBegin;
	public AudioClip timeOut;
	public AudioClip hoopBonus;
	public AudioClip shootBall;
	public AudioClip comboFire;
	public AudioClip getCoin;
	public AudioClip rest;
	public AudioClip slide;
	public AudioClip timeAlert;
	public AudioClip btnStart;

	private AudioSource thisAudio;

	private void Awake(){
		share = this;
		thisAudio = this.GetComponent<AudioSource> ();
	}

	void Start(){
		// This runs in Start, after the Awake calls of the loaded objects, so GlobalData.share is
		// set by the time it is read here.
		if (GlobalData.share.IsAudioOn ()) {
			Resume ();
		} else {
			Pause ();
		}
	}

	public void Stop(){
		// Clip and loop are only cleared when the source is playing; a source that is already
		// stopped keeps its clip and loop settings.
		if (thisAudio.isPlaying) {
			thisAudio.Stop ();
			thisAudio.clip = null;
			thisAudio.loop = false;
		}
	}

	public void Pause(){
		// The source volume also scales PlayOneShot sounds, so this silences effects already
		// playing and any fired later, until Resume sets it back to 1.
		thisAudio.volume = 0.0f;
	}

	public void Resume(){
		thisAudio.volume = 1.0f;
	}

	public void CheckAudioStatus(){
	}

	//--------- ----------------
	public void PlayButton(){
		CheckAudioStatus ();
		thisAudio.PlayOneShot (button);
	}

	public void PlayCountDown(){
		CheckAudioStatus ();
		thisAudio.PlayOneShot (countDown);
	}

	public void PlayBegin(){
		CheckAudioStatus ();
		thisAudio.PlayOneShot (fightBegin);
	}

	public void PlayEnd(){
		CheckAudioStatus ();
		thisAudio.PlayOneShot (timeOut);
	}

	public void PlayShootBall(){
		CheckAudioStatus ();
		thisAudio.PlayOneShot (shootBall);
	}

	public void PlayVictory(){
		CheckAudioStatus ();
		thisAudio.PlayOneShot (victory);
	}

	public void PlayDefeat(){
		CheckAudioStatus ();
		thisAudio.PlayOneShot (defeat);
	}

	public void PlayRest(){
		CheckAudioStatus ();
		thisAudio.PlayOneShot (rest);
	}
	
	public void PlayCheers(int i){
		CheckAudioStatus ();
		// There is no range check, so i must be a valid index into cheers or the access throws;
		// the same holds for PlayFinding and PlayJump.
		thisAudio.PlayOneShot (cheers[i]);
	}

	public void PlayFinding(int i){
		CheckAudioStatus ();
		thisAudio.PlayOneShot (finding[i]);
	}

	public void PlayComboFire(){
		CheckAudioStatus ();
		thisAudio.PlayOneShot (comboFire);
	}

	public void PlayJump(int index){
		CheckAudioStatus ();
		thisAudio.PlayOneShot (jump [index]);
	}

	public void PlaySlide(){
		CheckAudioStatus ();
		thisAudio.PlayOneShot (slide);
	}

	public void PlayGetCoins(){
		CheckAudioStatus ();
		thisAudio.PlayOneShot (getCoin);
	}

	public void HoopBonusShow(){
		CheckAudioStatus ();
		thisAudio.PlayOneShot (hoopBonus);
	}

	public void PlayTimeAlert(){
		CheckAudioStatus ();
		thisAudio.PlayOneShot (timeAlert);
	}

	public void PlayStart(){
		CheckAudioStatus ();
		thisAudio.PlayOneShot (btnStart);
	}
}
