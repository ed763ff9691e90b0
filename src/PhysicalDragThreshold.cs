using UnityEngine;
using UnityEngine.EventSystems;
//Purpose: Set Event System drag threshold based on screen dpi for mobile based project
public class PhysicalDragThreshold : MonoBehaviour
{
    const float inchToCm = 2.54f;

    [SerializeField]
    EventSystem eventSystem;
    [SerializeField]
    float dragThresholdCM = 0.5f;

    /// <summary>
    /// Nothing is changed on iOS, so the EventSystem keeps its serialized threshold there.
    /// </summary>
    void Start() {
        if (Application.platform == RuntimePlatform.IPhonePlayer) return;            
        if (eventSystem == null)
        {
            eventSystem = EventSystem.current;
        }
        if (eventSystem == null)
        {
            eventSystem = GetComponent<EventSystem>();
        }

        SetDragThreshold();
    }

    void SetDragThreshold()
    {
        if (eventSystem != null)
        {
            // This replaces the serialized centimetre value with one derived from dpi. At 96 dpi
            // it is 0.25 cm, giving (int)(0.25*96/2.54) = 9 pixels.
            dragThresholdCM = Screen.dpi * 0.25f / 96;
            eventSystem.pixelDragThreshold = (int)(dragThresholdCM * Screen.dpi / inchToCm);
            // The threshold is capped at 229 pixels.
            if (eventSystem.pixelDragThreshold > 229) {
                eventSystem.pixelDragThreshold = 229;
            }
        }
    }
}
