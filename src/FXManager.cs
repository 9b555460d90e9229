/*
 * Drives one-shot visual and audio effects for gameplay through a single scene instance that other
 * classes reach via the static Instance. Most effects move a preassigned particle system or UI
 * object and play it, or run LeanTween tweens on it. Tween ids are kept in fields so that a new
 * request can cancel or skip the one still running. Cage and feedback-text effects chain tweens
 * through completion callbacks, so their steps run strictly in sequence.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FXManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake with no duplicate check, so the last FXManager to wake is the one callers
	/// reach.
	/// </summary>
	public static FXManager Instance;

	public GameObject cage;
	public GameObject cageParticles;
	public ParticleSystem[] cageSmokeParticles;
	public Animation heavyScreenshake;
	public ParticleSystem enemyKillExplosion;
	public ParticleSystem CamoParticles;
	public GameObject alarmPanel;
	public ParticleSystem fallParticle1;
	public ParticleSystem fallParticle2;
	public ParticleSystem mageImplosionParticles;
	public ParticleSystem mageExplosionParticles;
	public ParticleSystem gasReleaseParticles;
	public GameObject fallParticles;
	public GameObject WhiteFlashGO;
	public ParticleSystem bushParticles;
	public AudioClip bushMovementSound;
	public ParticleSystem foinParticles;
	public Text feedbackText;
	public GameObject feedbackTextPanel;
	public AudioClip SmokeBombSound;

	/// <summary>
	/// These hold LeanTween ids; -1 means no tween has been started yet.
	/// </summary>
	private int ltshake = -1;
	private int ltid = -1;

	public AudioSource AlarmLoop;

	public Camera GameCamera;

	public Image VignetteImage;
	/// <summary>
	/// Holds the running vignette tween so that Show and Hide can cancel each other before
	/// starting.
	/// </summary>
	private int LTvignetteid;

	public Image VignetteKillImage;
	private int LTvignetteKillid;


	void Awake(){
		FXManager.Instance = this;
	}

	public void HeavyScreenShake() {
		// Calls made while a shake is still running are dropped, so rapid calls do not stack
		// offsets.
		if (!LeanTween.isTweening(ltshake)) {
			// The camera moves 5 units along local X from this object's own X over 0.05s, and the
			// ping-pong loop of 2 brings it back.
			ltshake = LeanTween.moveLocalX(GameCamera.gameObject, transform.localPosition.x + 5f, 0.05f).setLoopPingPong (2).id;
		}

	}

	public void MakeCageFall(){

		if (GameManager.Instance.GameIsOver) {
			return;
		}

		cage.SetActive (true);
		// The cage starts 150 units up, directly above the player's X and Z, and drops to local Y
		// 0 over 0.5s.
		cage.transform.position = new Vector3 (PlayerControl.Instance.transform.position.x, 150f, PlayerControl.Instance.gameObject.transform.position.z);
		cageParticles.transform.position = PlayerControl.Instance.transform.position;
		// Squash, smoke and shake run only once the drop has landed; the smoke step needs at least
		// four entries in cageSmokeParticles.
		LeanTween.moveLocalY (cage, 0f, 0.5f).setOnComplete (delegate(object part1) {
			LeanTween.scaleY (cage, 0.9f, 0.2f).setLoopPingPong (1);
			LeanTween.scaleX (cage, 1.1f, 0.2f).setLoopPingPong (1);
			cageSmokeParticles [0].Play ();
			cageSmokeParticles [1].Play ();
			cageSmokeParticles [2].Play ();
			cageSmokeParticles [3].Play ();
			HeavyScreenShake ();

		});

	}

	public void RemoveCage(){

		// GameManager.Continue clears GameIsOver before calling this method, so the cage is still
		// lifted on a continue.
		if (GameManager.Instance.GameIsOver) {
			return;
		}

		cageParticles.transform.position = PlayerControl.Instance.transform.position;
		LeanTween.scaleY (cage, 0.9f, 0.2f).setLoopPingPong (1);
		// The rise is chained off the X squash, so the cage lifts only after the squash finishes,
		// then deactivates at Y 150.
		LeanTween.scaleX (cage, 1.1f, 0.2f).setLoopPingPong (1).setOnComplete (delegate(object x) {
			LeanTween.moveLocalY (cage, 150f, 0.5f).setOnComplete (delegate(object part1) {
				cage.SetActive (false);
				HeavyScreenShake ();

			});

		});
	}


	public void DisplayAlarm(){
		// The panel alpha pulses toward 0.45 until StopDisplayAlarm cancels every tween on the
		// panel.
		LeanTween.alpha (alarmPanel.GetComponent<RectTransform> (), 0.45f, 0.5f).setLoopPingPong (0);
		if(UserConfig.SoundFX){
			AlarmLoop.Play ();
		}
		// Music fades on every call, even when sound effects are off.
		BackgroundMusicManager.Instance.FadeOutVolume (0.5f);
	} 

	public void StopDisplayAlarm(){
		// Cancelling first keeps the pulsing loop from fighting the fade back to transparent.
		LeanTween.cancel (alarmPanel);
		LeanTween.alpha (alarmPanel.GetComponent<RectTransform> (), 0.0f, 0.5f);
		if(UserConfig.SoundFX){
			AlarmLoop.Stop ();
		}
		BackgroundMusicManager.Instance.FadeInVolume (0.5f);
	} 

	public void PlayEnemyKillParticles(Vector3 realWorldPosition){
		enemyKillExplosion.transform.position = realWorldPosition;
		enemyKillExplosion.Play ();
	}

	public void PlayFalParticlesAt(Vector3 realWorldPosition){

		// The shared parent moves only when it is active, and each child plays only if its own
		// object is active.
		if (fallParticles.activeSelf) {
			fallParticles.transform.position = realWorldPosition;
		}

		if (fallParticle1.gameObject.activeSelf) {
			fallParticle1.Play ();
		}
		if (fallParticle2.gameObject.activeSelf) {
			fallParticle2.Play ();
		}

	}

	public void PlayCamoParticles(Vector3 realWorldPosition){
		CamoParticles.transform.position = realWorldPosition;
		CamoParticles.Play ();
	}

	public void PlayWhiteFlash(){
		WhiteFlashGO.SetActive (true);
		// The hide is triggered by method name, so renaming HideWhiteFlash silently breaks the
		// flash.
		Invoke ("HideWhiteFlash", 0.05f);
	}
	public void HideWhiteFlash(){
		WhiteFlashGO.SetActive (false);
	}
		

	public void ShowVignette(){
		LeanTween.cancel (LTvignetteid);
		// The tween starts from the current color, so a Show issued mid-Hide reverses smoothly
		// rather than jumping.
		LTvignetteid = LeanTween.value (gameObject, updateVignetteColor, VignetteImage.color, new Color(1f,1f,1f,0.75f), 0.5f).id;
	}
	public void updateVignetteColor(Color c){
		VignetteImage.color = c;
	}
	public void HideVignette(){
		LeanTween.cancel (LTvignetteid);
		LTvignetteid = LeanTween.value (gameObject, updateVignetteColor, VignetteImage.color, new Color(1f,1f,1f,0f), 0.5f).id;
	}

	public void ShowVignetteKill(){
		LeanTween.cancel (LTvignetteKillid);
		// Same scheme as the main vignette but twice as fast, at 0.25s.
		LTvignetteKillid = LeanTween.value (gameObject, updateVignetteKillColor, VignetteKillImage.color, new Color(1f,1f,1f,0.75f), 0.25f).id;
	}
	public void updateVignetteKillColor(Color c){
		VignetteKillImage.color = c;
	}
	public void HideVignetteKill(){
		LeanTween.cancel (LTvignetteKillid);
		LTvignetteKillid = LeanTween.value (gameObject, updateVignetteKillColor, VignetteKillImage.color, new Color(1f,1f,1f,0f), 0.25f).id;
	}

	public void PlayBushParticles(Vector3 realWorldPosition){
		// The sound plays only when the particle system is assigned.
		if (bushParticles != null) {
			bushParticles.transform.position = realWorldPosition;
			bushParticles.Play ();
			SoundManager.Instance.Play (bushMovementSound);
		}
	}

	public void PlaySmoleParticles(Vector3 realWorldPosition){
		// Reuses the enemy kill explosion system, with the smoke bomb sound added on top.
		enemyKillExplosion.transform.position = realWorldPosition;
		enemyKillExplosion.Play ();
		SoundManager.Instance.Play (SmokeBombSound);
	}

	public void PlayTeleportStartParticles(Vector3 realWorldPosition){
		mageImplosionParticles.transform.position = realWorldPosition;
		mageImplosionParticles.Play ();
	}
	public void PlayTeleportEndParticles(Vector3 realWorldPosition){
		mageExplosionParticles.transform.position = realWorldPosition;
		mageExplosionParticles.Play ();
	}

	public void PlayFeedbackText(string textTodisplay){
		// The short overloads use no arrival sound and a default display time of 2 seconds.
		PlayFeedbackText (textTodisplay, null, 2f);
	}
	public void PlayFeedbackText(string textTodisplay, AudioClip sound){
		PlayFeedbackText (textTodisplay, sound, 2f);
	}
	public void PlayFeedbackText(string textTodisplay, AudioClip soundOnArrive, float duration){

		feedbackText.text = textTodisplay;
		// The panel is reset one canvas width to the left and slides in to 0 over 0.2s.
		feedbackTextPanel.transform.localPosition = new Vector2 (-UIGameplayController.UICanvasWidth, 0f);

		if (ltid != -1) {
			// Stops a slide that is still running, so the new text restarts its entrance.
			LeanTween.cancel (ltid);
		}

		// The int Random.Range upper bound is exclusive, so any index from 0 to Count-1 can be
		// picked; the list must not be empty.
		SoundManager.Instance.Play (UIGameplayController.Instance.TransitionSoundFX [UnityEngine.Random.Range (0, UIGameplayController.Instance.TransitionSoundFX.Count)]);
		ltid = LeanTween.moveLocalX (feedbackTextPanel, 0f, 0.2f).setEase(LeanTweenType.easeInOutCirc).setOnComplete(delegate(object w) {
			SoundManager.Instance.Play(soundOnArrive);
		}).id; 

		// Stops an older pending hide. For example, text shown at 0s for 2s and new text at 1.5s
		// now hides at 3.5s instead of 2s.
		CancelInvoke ("HideFeedbackText");

		// A duration of zero or less keeps the text up until HideFeedbackText is called directly.
		if (duration > 0f) {
			Invoke ("HideFeedbackText", duration);
		}

	}
	public void HideFeedbackText(){

		if (ltid != -1) {
			LeanTween.cancel (ltid);
		}

		SoundManager.Instance.Play (UIGameplayController.Instance.TransitionSoundFX [UnityEngine.Random.Range (0, UIGameplayController.Instance.TransitionSoundFX.Count)]);
		// The panel exits one canvas width to the right, so each message enters from the left and
		// leaves to the right.
		ltid = LeanTween.moveLocalX (feedbackTextPanel, UIGameplayController.UICanvasWidth, 0.2f).id; 

	}

}
