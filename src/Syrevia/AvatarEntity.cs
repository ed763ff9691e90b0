using UnityEngine;
using UnityEngine.UI;

namespace Syrevia
{
    /// <summary>
    /// One avatar to choose on the profile screen.
    /// </summary>
    public class AvatarEntity : MonoBehaviour
    {
        public Image imgAvatar;
        public Button btnSelect;
    }
}
