using UnityEngine;

/// <summary>
/// Serializable so it can be edited in the inspector as one lighting and sky preset.
/// </summary>
[System.Serializable]
public class LightAndSky {
	public string m_Name;					// the name of the thing	
	public Light m_Light;
	public Material m_Skybox;
	public Color m_FogColor;
	public Color m_AmbientLight;
}
