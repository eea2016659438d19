/*
 * Serializable data for one cloud: speed, objects and original local position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class Cloud
{
    public float m_MoveSpeed;
    public GameObject m_Cloud;
    public GameObject m_CloudFollower;
    public Vector3 m_OriginalLocalPos;
}
