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
            // The serialized centimetre value is turned into pixels at the screen's dpi. At 96 dpi
            // 0.5 cm gives (int)(0.5*96/2.54) = 18 pixels.
            eventSystem.pixelDragThreshold = (int)(dragThresholdCM * Screen.dpi / inchToCm);
            // The threshold is capped at 229 pixels.
            if (eventSystem.pixelDragThreshold > 229) {
                eventSystem.pixelDragThreshold = 229;
            }
        }
    }
}
