using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Show the choosen tab on top of other tabs
/// </summary>
public class BringToFront : MonoBehaviour
{

    /// <summary>
    /// This sits on the tab's chosen look, so moving the tab to the last sibling draws it above the
    /// others.
    /// </summary>
    void OnEnable()
    {
        transform.parent.SetAsLastSibling();
    }

}
