/*
 * Shows a short toast message from a MessageBox prefab that is created on first use, animates it
 * in, and hides it again after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Syrevia {
  public class Message : MonoBehaviour {

    static Message m_Instance = null;
    static private Coroutine cMessage;

    /// <summary>
    /// On first use this loads the prefab and parents it under the object tagged MessageManager. It
    /// insets the prefab 50 units on each side and 20 units from the top, then adds the Message
    /// component.
    /// </summary>
    private static Message Instance {
      get {
        if (m_Instance == null) {
          GameObject messObj = (GameObject)Instantiate(Resources.Load("Prefaps/GameEffect/MessageBox"));
          GameObject parent = GameObject.FindGameObjectWithTag("MessageManager");
          messObj.transform.SetParent(parent.transform);                 
          RectTransform rect = messObj.GetComponent<RectTransform>();
          messObj.transform.localScale = Vector3.one;  
          rect.offsetMin = new Vector2(50f, 0f);
          rect.offsetMax = new Vector2(-50f, -20f);
          m_Instance = messObj.AddComponent(typeof(Message)) as Message;
        }
        return m_Instance;
      }
    }

    public static void Show(string msg, float delay) {
      Instance._Show(msg, delay);
    }

    /// <summary>
    /// Stops the previous message's coroutine so that an older delay cannot shrink a newer message
    /// early.
    /// </summary>
    public void _Show(string msg, float delay) {
      if (cMessage != null) {
        StopCoroutine(cMessage);
      }
      cMessage = StartCoroutine(_show(msg, delay));
    }

    /// <summary>
    /// The box starts at zero width. Commons.MoveObjectToLocalPos is given Vector3.one over 0.3 s,
    /// and after the delay it is given (0,1,1) to collapse the box again.
    /// </summary>
    IEnumerator _show(string msg, float delay) {
      GetComponentInChildren<Text>().text = msg;
      transform.localScale = new Vector3(0, 1, 1);
      StartCoroutine(Commons.MoveObjectToLocalPos(this.gameObject,transform.localPosition, Vector3.one, 0.3f, true, false));
      yield return new WaitForSeconds(delay);
      StartCoroutine(Commons.MoveObjectToLocalPos(this.gameObject, transform.localPosition, new Vector3(0, 1, 1), 0.3f, true, false));
    }
  }
}
