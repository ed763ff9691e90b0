using UnityEngine;

namespace Syrevia
{
    /// <summary>
    /// The loading overlay; each scene shows it until its manager is ready and stops it.
    /// </summary>
    public class Waiting : MonoBehaviour
    {
        public static void Stop()
        {
            Waiting waiting = FindObjectOfType(typeof(Waiting)) as Waiting;
            if (waiting)
            {
                waiting.gameObject.SetActive(false);
            }
        }
    }
}
