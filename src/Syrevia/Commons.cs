using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Syrevia
{
    /// <summary>
    /// Helpers shared by every screen: the move-and-scale animation, the shuffle, vibration, the
    /// centre of a UI rectangle, the message box and scene loading.
    /// </summary>
    public static class Commons
    {
        /// <summary>
        /// Moves the object to a world position and scales it over time seconds. The delay is
        /// waited before the move, or after it when isAnimationRight is set, so a floating text
        /// moves right away and lingers before isDestroy removes it. Panels and boxes stay.
        /// </summary>
        public static IEnumerator MoveObjectToPos(GameObject obj, Vector3 newPos, Vector3 newScale, float time, bool isAnimationRight = false, bool isDestroy = false, float delay = 0f)
        {
            return MoveObject(obj, newPos, false, true, newScale, time, isAnimationRight, isDestroy, delay);
        }

        /// <summary>
        /// The same move in the parent's space.
        /// </summary>
        public static IEnumerator MoveObjectToLocalPos(GameObject obj, Vector3 newPos, Vector3 newScale, float time, bool isAnimationRight = false, bool isDestroy = false, float delay = 0f)
        {
            return MoveObject(obj, newPos, true, true, newScale, time, isAnimationRight, isDestroy, delay);
        }

        /// <summary>
        /// With isScale false only the position moves.
        /// </summary>
        public static IEnumerator MoveObjectToLocalPos(GameObject obj, Vector3 newPos, bool isScale, Vector3 newScale, float time, bool isAnimationRight, bool isDestroy, float delay)
        {
            return MoveObject(obj, newPos, true, isScale, newScale, time, isAnimationRight, isDestroy, delay);
        }

        static IEnumerator MoveObject(GameObject obj, Vector3 newPos, bool isLocal, bool isScale, Vector3 newScale, float time, bool isAnimationRight, bool isDestroy, float delay)
        {
            if (!isAnimationRight && delay > 0f)
            {
                yield return new WaitForSeconds(delay);
            }
            Vector3 startPos = isLocal ? obj.transform.localPosition : obj.transform.position;
            Vector3 startScale = obj.transform.localScale;
            float timeSinceStarted = 0f;
            while (timeSinceStarted < time)
            {
                yield return null;
                timeSinceStarted += Time.deltaTime;
                Vector3 pos = Vector3.Lerp(startPos, newPos, timeSinceStarted / time);
                if (isLocal)
                    obj.transform.localPosition = pos;
                else
                    obj.transform.position = pos;
                if (isScale)
                    obj.transform.localScale = Vector3.Lerp(startScale, newScale, timeSinceStarted / time);
            }
            if (isAnimationRight && delay > 0f)
            {
                yield return new WaitForSeconds(delay);
            }
            if (isDestroy)
            {
                Object.Destroy(obj);
            }
        }

        /// <summary>
        /// Returns a shuffled copy; the list passed in keeps its order.
        /// </summary>
        public static List<int> Shuffle(List<int> list)
        {
            List<int> result = new List<int>(list);
            for (int i = result.Count - 1; i > 0; i--)
            {
                int j = NewRandom.randomInt(0, i);
                int temp = result[i];
                result[i] = result[j];
                result[j] = temp;
            }
            return result;
        }

        /// <summary>
        /// Vibrates only while the vibration setting is on.
        /// </summary>
        public static void Vibrate()
        {
            if (SettingData.Vibrate)
            {
                Handheld.Vibrate();
            }
        }

        public static Vector3 CenterPosOfRectTransform(RectTransform rectTransform)
        {
            Vector3[] corners = new Vector3[4];
            rectTransform.GetWorldCorners(corners);
            return (corners[0] + corners[2]) / 2;
        }

        /// <summary>
        /// Shows the message box for delay seconds. The box keeps its own place under the
        /// MessageManager, so pos is not used.
        /// </summary>
        public static IEnumerator ShowMessage(string msg, Vector3 pos, float delay)
        {
            Message.Show(msg, delay);
            yield return new WaitForSeconds(delay);
        }

        public static void LoadScene(string sceneName)
        {
            SceneManager.LoadScene(sceneName);
        }
    }
}
