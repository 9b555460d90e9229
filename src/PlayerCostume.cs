/*
 * Holds references to a costume's parts and can put one material on every listed body renderer.
 * Renderers not in m_BodyRenderers keep their own material.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerCostume : MonoBehaviour
{
	
	public GameObject m_Head;

	public GameObject m_Arm_L; 
	public GameObject m_Arm_R;

	public GameObject m_Body;


	public List<Renderer> m_BodyRenderers = new List<Renderer>();

	private void Start()
	{
	}

	private void Update()
	{

	}

	
	public void ApplyMaterialToBodyRenderers(Material m)
	{
		foreach (Renderer r in m_BodyRenderers) {
			r.material = m;
		}
	}
}
