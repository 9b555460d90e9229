/*
 * Defines two unlockable components. CharacterColor holds one material and colour pair.
 * CharacterCostume puts its main material on the mesh renderers in its children and sets the scarf
 * particle colour. It can later swap in another body material, and it checks whether a colour
 * scheme has been unlocked through UserCollection, using ids built from the costume's own id.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterColor : Unlockable
{
    public Material material;
    public Color color;
    public Color specialColor;

    void Awake()
    {
        // The alpha values are forced to 1, so colours set in the inspector always come out fully
        // opaque.
        color.a = 1;
        specialColor.a = 1;
    }
}

public class CharacterCostume : Unlockable
{
	public bool BlockIAP;
    public string GetURL;

    public Material m_MainMaterial;

    public Color m_ScarfColor;

    /// <summary>
    /// Filled only by GetRenderersAndApplyMainMaterial, so ApplyMaterialToBodyRenderers changes
    /// nothing until that method has run, either from Start or by a direct call.
    /// </summary>
    protected List<Renderer> m_RenderersUsingMaterial = new List<Renderer>();

    [HideInInspector]
    public List<Material> m_AvailableColorSchemes = new List<Material>();

    public GameObject m_Head, m_Arm_L, m_Arm_R, m_Body;

    public ParticleSystem m_scarfParticles;

    public Renderer Exception;

    protected void Start()
	{
        GetRenderersAndApplyMainMaterial();

    }

    public void GetRenderersAndApplyMainMaterial()
    {
        // Clearing the list first means calling the method again does not add the same renderers
        // twice.
        m_RenderersUsingMaterial.Clear();
        MeshRenderer[] rendList = GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer rend in rendList)
        {
            m_RenderersUsingMaterial.Add(rend);
            // Assigning to Renderer.material gives each renderer its own copy of the material.
            rend.material = m_MainMaterial;
        }

        SetScarfColor(m_ScarfColor);
    }
    
    public bool IsColorSchemeUnlocked(int i)
    {
        // Only the indexes of existing schemes get past this test.
        if (i >= m_AvailableColorSchemes.Count)
        {
            Debug.LogError(name + " Unknown colorscheme index : " + i);
            return false;
        }
        // Colour schemes are only checked when the costume itself is unlocked; a locked costume
        // reports every scheme as locked.
        if(UserCollection.Instance.IsItemUnlocked(ItemRealId))
        {
            // Scheme 0 is free with the costume.
            if (i == 0)
                return true;

            // Any other scheme needs its own unlocked item: for a costume whose ItemRealId is
            // "hero", scheme 2 checks "hero_colorScheme_2".
            if (UserCollection.Instance.IsItemUnlocked(GetColorSchemePrefix() + i))
                return true;
        }
        
        return false;
    }

    public void ApplyMaterialToBodyRenderers(Material m)
    {

        foreach (Renderer rend in m_RenderersUsingMaterial)
        {
            // The renderer stored in Exception keeps its current material; every other gathered
            // renderer gets m.
            if (Exception==null ||Exception != rend)
            rend.material = m;
        }

       
    }

    public void SetScarfColor(Color scarfColor)
    {
        // The colour is stored even when there are no scarf particles, so
        // GetRenderersAndApplyMainMaterial can apply it again later.
        m_ScarfColor = scarfColor;

        if (m_scarfParticles != null)
            m_scarfParticles.startColor = scarfColor;
    }
    
    private const string ColorSchemeIdSuffix = "_colorScheme_";
    public string GetColorSchemePrefix()
    {
        return ItemRealId + ColorSchemeIdSuffix;
    }
}
