/*
 * Puts the Vuforia camera into continuous autofocus at start, and sets that mode again whenever a
 * touch begins outside the UI.
 */
using UnityEngine;
using Vuforia;

public class Autofocus : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
    }

    // Update is called once per frame
    void Update()
    {
        // Only the first touch counts, and touches over UI elements are ignored.
        if (Input.touchCount > 0 && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
            }
        }
    }
}
