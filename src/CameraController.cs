/*
 * Exposes the camera root and, on tablets only, moves the main camera to a fixed local position
 * when SetIpadCamera runs.
 */
using UnityEngine;

public class CameraController : GameMaster
{
    public Camera mainCamera;
    public Transform cameraRoot;

    public void Reset()
    {
        
    }

    public Transform GetCameraRoot()
    {
        return cameraRoot;
    }

    public void SetIpadCamera()
    {
        // On other devices the camera's position is left unchanged.
        if(IsTablet())
        {
            mainCamera.transform.localPosition = new Vector3(0.0f, 1.0f, 8.2f);
        }
    }
}
