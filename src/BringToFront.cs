using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Show the choosen tab on top of other tabs
/// </summary>
public class BringToFront : MonoBehaviour
{

    /// <summary>
    /// Moving to the last sibling draws this tab above the others.
    /// </summary>
    void OnEnable()
    {
        transform.SetAsLastSibling();
    }

}
