/*
 * Holds one sun, its recorded intensity, a background material and a particle system per theme,
 * all at the same index. ShowThemeInstantly switches to one theme with no fade. The enum overload
 * maps themes to indices, and ThemeTransition reads these lists directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThemeManager : MonoBehaviour {
    public static ThemeManager Instance;
    public List<Light> m_Suns = new List<Light>();
    public List<float> m_SunsLightIntensity = new List<float>();
    public List<Material> m_BackgroundMaterials = new List<Material>();
	public List<ParticleSystem> m_ParticleSystems = new List<ParticleSystem>();

	private ParticleSystem.EmissionModule _pem;

    void Awake() {
        Instance = this;

        for (int i = 0; i < m_Suns.Count; i++) {
            // Each sun's starting intensity is appended in order so that the theme fades can
            // restore it later.
            m_SunsLightIntensity.Add(m_Suns[i].intensity);
        }
    }

	void Start() {
	}

    public void ShowThemeInstantly(int i) {

        
        foreach (Light l in m_Suns) {
            l.intensity = 0;
        }

        
		// Only the chosen sun is activated here; the others keep their active state but have zero
		// intensity.
		m_Suns[i].gameObject.SetActive(true);
        m_Suns[i].intensity = m_SunsLightIntensity[i];

        foreach (Material m in m_BackgroundMaterials) {
            // All the other backgrounds become fully transparent white.
            m.color = new Color(1, 1, 1, 0);
        }
        m_BackgroundMaterials[i].color = Color.white;

		foreach (ParticleSystem p in m_ParticleSystems)
		{
			p.Stop();
			// EmissionModule is a struct, but setting enabled on this copy still changes the
			// particle system itself.
			_pem = p.emission;
			_pem.enabled = false;
		}

		_pem = m_ParticleSystems [i].emission;
		_pem.enabled = true;

		m_ParticleSystems [i].Play ();


    }

    public void ShowThemeInstantly(MapThemes m) {

        switch (m) {
            case MapThemes.NORMAL:
                ShowThemeInstantly(0);
                break;
            case MapThemes.NIGHT:
                ShowThemeInstantly(1);
                break;
            case MapThemes.SNOW:
                ShowThemeInstantly(2);
                break;
            // MYSTIC reuses index 1, the same as NIGHT.
            case MapThemes.MYSTIC:
                ShowThemeInstantly(1);
                break;
        }
    }

}
