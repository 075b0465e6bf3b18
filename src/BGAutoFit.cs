using UnityEngine;

public class BGAutoFit : MonoBehaviour
{
    public GameObject BGObject;
    // Use this for initialization
    void Start()
    {
        // Set once at start; later screen size changes are not followed.
        BGObject.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
