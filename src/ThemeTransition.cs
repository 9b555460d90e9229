/*
 * Cross-fades between two ThemeManager themes along a band of world z that starts at this object.
 * Each time the player is about to move into the band, its progress from 0 to 1 sets target
 * values. The start light and background fade to 1 - progress of full, and the end ones rise to
 * progress. The tweens run over the move's duration, and the particles switch from the start to
 * the end system at the halfway point. Start applies the state for the player's current position
 * at once.
 */
using UnityEngine;

public class ThemeTransition : MonoBehaviour {
    public int ThemeStart, ThemeEnd;

    protected Light StartLight;
    protected Light EndLight;
    protected Material StartBackground;
    protected Material EndBackground;
	protected ParticleSystem StartPS;
	protected ParticleSystem EndPS;
    /// <summary>
    /// These are the world z limits of the band; destinations outside them leave the theme
    /// unchanged.
    /// </summary>
    private float transitionStartZ, transitionEndZ;
    /// <summary>
    /// LeanTween ids are stored so that each new move cancels the tweens still running from the
    /// previous one.
    /// </summary>
    private int LT_lightCurrent = 0;
    private int LT_lightNext = 0;
    private int LT_backgroundCurrent = 0;
    private int LT_backgroundNext = 0;

	private ParticleSystem.EmissionModule _pem;

    // Use this for initialization
    void Start() {
        StartLight = ThemeManager.Instance.m_Suns[ThemeStart];
        StartBackground = ThemeManager.Instance.m_BackgroundMaterials[ThemeStart];
        EndLight = ThemeManager.Instance.m_Suns[ThemeEnd];
        EndBackground = ThemeManager.Instance.m_BackgroundMaterials[ThemeEnd];
        StartPS = ThemeManager.Instance.m_ParticleSystems[ThemeStart];
		EndPS = ThemeManager.Instance.m_ParticleSystems[ThemeEnd];

        transitionStartZ = transform.position.z;
        // Band length is 20 cells; with CaseScale.z = 9 it runs from z to z+180.
        transitionEndZ = transitionStartZ + 20 * GridElement.CaseScale.z;

        TransitionToTheme();
        // A duration of zero snaps to the state for the player's current position when the scene
        // starts.
        PlayerControl_Instance_OnMovableAboutToMove(PlayerControl.Instance.transform.position, 0);
    }

    public void TransitionToTheme() {
        // The end light starts at zero so the fade-in begins from darkness.
        EndLight.intensity = 0;
        EndLight.gameObject.SetActive(true);

        PlayerControl.Instance.OnMovableAboutToMove += PlayerControl_Instance_OnMovableAboutToMove;
    }

    void PlayerControl_Instance_OnMovableAboutToMove(Vector3 destinationRealWorld, float duration) {
        // Outside the band the method returns early, so the lights keep whatever values the last
        // move inside it set.
        if (destinationRealWorld.z < transitionStartZ || destinationRealWorld.z > transitionEndZ) {
            return;
        }
		
        // Example: a destination 45 units into a 180-unit band gives progress 0.25.
        float progress = (destinationRealWorld.z - transitionStartZ) / (transitionEndZ - transitionStartZ);
        progress = Mathf.Clamp01(progress);


        LeanTween.cancel(LT_lightCurrent);
        LeanTween.cancel(LT_lightNext);
        LeanTween.cancel(LT_backgroundCurrent);
        LeanTween.cancel(LT_backgroundNext);

        // The colour tweens end on white with only the alpha varying. For example, progress 0.25
        // gives the start background alpha 0.75 and the end one 0.25.
        LT_backgroundCurrent = LeanTween.value(gameObject, updateCurrentMaterial,  
                StartBackground.color, new Color(1, 1, 1, 1 - progress), 
                duration).id;
        // The fade runs from the light's current intensity toward its recorded intensity scaled by
        // 1 - progress; progress 0.25 gives 75 percent.
        LT_lightCurrent = LeanTween.value(gameObject, updateCurrentLight,      
                StartLight.intensity, ThemeManager.Instance.m_SunsLightIntensity[ThemeStart] * (1 - progress),
                duration).id;

        LT_backgroundNext = LeanTween.value(gameObject, updateNextMaterial, 
                EndBackground.color, new Color(1, 1, 1, progress),             
                duration).id;
        LT_lightNext = LeanTween.value(gameObject, updateNextLight,           
                EndLight.intensity, ThemeManager.Instance.m_SunsLightIntensity[ThemeEnd] * progress,
                duration).id;

		// Particles
		// if particle is bottom side change particules at 50%
  

		if (progress >= 0.5f) {
			_pem = StartPS.emission;
			_pem.enabled = false;

			_pem = EndPS.emission;
			_pem.enabled = true;

			EndPS.Play ();
		} else {
			_pem = StartPS.emission;
			_pem.enabled = true;
			StartPS.Play (); 

			_pem = EndPS.emission;
			_pem.enabled = false;
		}
    }


    public void updateCurrentLight(float intensity) {
        StartLight.intensity = intensity;
    }

    public void updateNextLight(float intensity) {
        EndLight.intensity = intensity;
    }

    public void updateCurrentMaterial(Color color) {
        StartBackground.color = color;
    }

    public void updateNextMaterial(Color color) {
        EndBackground.color = color;
    }

}
