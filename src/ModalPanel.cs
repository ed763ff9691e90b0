/*
 * Shows a single modal dialog with a message and up to three optional buttons, and hides it again
 * with a scale animation. Callers reach the scene's one panel through Instance and then call a
 * Show overload. Every Show overload funnels into the nine-argument Show, which sets the buttons,
 * fills the text and scales the panel's first child in from zero. Each button, and
 * ClosePanelTrigger, ends in Hide, which shrinks the child and deactivates the panel after 0.3 s.
 * The running Hide coroutine is kept in a static field so that a later Show can stop it before it
 * hides the new dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Syrevia;




public class ModalPanel : MonoBehaviour {
    
  public Image imgTilte;
  public Text alertText;
  public Button btn1;
  public Button btn2;
  public Button btn3;
  public GameObject background;
  public GameObject bottomPanel;
  public GameObject modalPanelObject;
  public float Opacity;
  public ModelStyle Style;
  public bool isCanvasOverlay;    
    
  /// <summary>
  /// Holds the Hide coroutine most recently started by ClosePanel or ClosePanelTrigger. Show stops
  /// it, so a close still in flight cannot switch off a dialog that has just been reopened.
  /// </summary>
  private static Coroutine cModalPanel;             
    
  static ModalPanel modalPanel;
    
  /// <summary>
  /// Caches the first ModalPanel found in the scene. Unity's overloaded bool test makes a destroyed
  /// cached instance count as missing, so the scene is searched again. The result is null when the
  /// scene has no ModalPanel.
  /// </summary>
  public static ModalPanel Instance() {
    if (!modalPanel) {
      modalPanel = FindObjectOfType(typeof(ModalPanel)) as ModalPanel;
    }
    return modalPanel;
  }
   

  /// <summary>
  /// A message alone gives a dialog with no buttons, so the bottom panel is hidden and only
  /// ClosePanelTrigger can close it.
  /// </summary>
  public void Show(string mess) {
    Show(mess, string.Empty, true, string.Empty, string.Empty, string.Empty, null, null, null);
  }

  public void Show(string mess, string btnText, UnityAction btnEvent) {
    Show(mess, string.Empty, false, btnText, string.Empty, string.Empty, btnEvent, null, null);
  }

  public void Show(string mess, string title) {
    Show(mess, title, true, string.Empty, string.Empty, string.Empty, null, null, null);
  }

  public void Show(string mess, string title, bool isShowCloseButton, string btn1Text, UnityAction btn1Event) {
    Show(mess, title, isShowCloseButton, btn1Text, string.Empty, string.Empty, btn1Event, null, null);
  }

        
        
  public void Show(string mess, string title, bool isShowCloseButton, string btn1Text, string btn2Text, UnityAction btn1Event, UnityAction btn2Event) {
    Show(mess, title, isShowCloseButton, btn1Text, btn2Text, string.Empty, btn1Event, btn2Event, null);
  }

  /// <summary>
  /// An empty or null message returns before anything changes, so no dialog appears and a pending
  /// close still runs.
  /// </summary>
  public void Show(string mess, string title, bool isShowCloseButton, string btn1Text, string btn2Text, string btn3Text, UnityAction btn1Event, UnityAction btn2Event, UnityAction btn3Event) {
    if(string.IsNullOrEmpty(mess)) {
      return;
    }           
    
	if (cModalPanel != null) {
      StopCoroutine(cModalPanel);
    }    	
	    	
    modalPanelObject.SetActive(true);

    // The first child starts at zero scale and is grown to Vector3.one by the call at the end of
    // this method.
    modalPanelObject.transform.GetChild (0).localScale = Vector3.zero;        
    
    bool b1 = !string.IsNullOrEmpty(btn1Text);
    bool b2 = !string.IsNullOrEmpty (btn2Text);
    bool b3 = !string.IsNullOrEmpty (btn3Text);       
    
    // The button strip is shown only when at least one label is non-empty. For example, labels
    // "OK", "", "" show the strip with only btn1.
    bottomPanel.gameObject.SetActive(b1 || b2 || b3);
            
    btn1.gameObject.SetActive(b1);                                   
    btn2.gameObject.SetActive(b2);           
    btn3.gameObject.SetActive(b3);     

    // Color is a struct, so the alpha is changed on a copy and the copy is written back to the
    // Image.
    Color color =  modalPanelObject.GetComponent<Image>().color;
      
    color.a = Opacity;
    
    modalPanelObject.GetComponent<Image> ().color = color;
                   
    background.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Alert/cg_alertbox");          

   	Image i = btn1.transform.Find("Image").GetComponent<Image>();
    i.gameObject.SetActive(true);
    
    Image i1 = btn2.transform.Find("Image").GetComponent<Image>();
    i1.gameObject.SetActive(true);      
    
    Image i2 = btn3.transform.Find("Image").GetComponent<Image>();
    i2.gameObject.SetActive(true);                     

    
    // Labels are written only for visible buttons. A hidden button keeps the text from an earlier
    // Show.
    if (!string.IsNullOrEmpty(btn1Text)) {
      Text bTxt1 = btn1.GetComponentInChildren<Text>();
      bTxt1.text = btn1Text;
    }
    
    if (!string.IsNullOrEmpty(btn2Text)) {
      Text bTxt2 = btn2.GetComponentInChildren<Text>();
      bTxt2.text = btn2Text;
    }
    
    if (!string.IsNullOrEmpty(btn3Text)) {
      Text bTxt3 = btn3.GetComponentInChildren<Text>();
      bTxt3.text = btn3Text;
    }


    // Listeners are cleared first so that callbacks from an earlier Show do not stack up.
    // ClosePanel is added first, so a caller's action that shows another dialog cancels this close.
    btn1.onClick.RemoveAllListeners();
    btn1.onClick.AddListener(ClosePanel);
    if (btn1Event != null) {
      btn1.onClick.AddListener(btn1Event);
    }
    
    btn2.onClick.RemoveAllListeners();
    btn2.onClick.AddListener(ClosePanel);
    if (btn2Event != null) {
      btn2.onClick.AddListener(btn2Event);
    }
    
    btn3.onClick.RemoveAllListeners();
    btn3.onClick.AddListener(ClosePanel);
    if (btn3Event != null) {
      btn3.onClick.AddListener(btn3Event);
    }
        
    alertText.text = mess;
    // Moving this object to the end of its parent's children draws it above its siblings in the
    // UI.
    this.transform.SetAsLastSibling();
        
    StartCoroutine(Syrevia.Commons.MoveObjectToPos(modalPanelObject.transform.GetChild(0).gameObject, modalPanelObject.transform.GetChild(0).position, Vector3.one, 0.3f, true, false, 0f));
  }

  /// <summary>
  /// When any button is visible, a touch closes the dialog only if it lies outside the first
  /// child's rectangle. The check uses the bottom-left corner (0) and the top-right corner (2).
  /// With no buttons shown, any call closes it.
  /// </summary>
  public void ClosePanelTrigger() {     
    if(btn1.IsActive() || btn2.IsActive() || btn3.IsActive()) {      
      RectTransform r = modalPanelObject.transform.GetChild (0).GetComponent<RectTransform>();
      
      // An overlay canvas works in screen pixels, so the raw mouse position is compared. Otherwise
      // the point is turned into world space through the main camera to match GetWorldCorners.
      Vector2 touchPoint = isCanvasOverlay ? Input.mousePosition : Camera.main.ScreenToWorldPoint(Input.mousePosition);
      
      Vector3[] corners = new Vector3[4];
      
      r.GetWorldCorners(corners);
      
      if(touchPoint.x < corners[0].x || touchPoint.x > corners[2].x || touchPoint.y < corners[0].y || touchPoint.y > corners[2].y) { 
        cModalPanel = StartCoroutine(Hide());
      }          
    }  else {
      cModalPanel = StartCoroutine(Hide());
      return;
    }   
    
  }
  
  public void ClosePanel() {                     
    cModalPanel = StartCoroutine(Hide());    
  }
  
  /// <summary>
  /// Scale is reset to one before shrinking so the animation starts from full size. The wait
  /// matches the 0.3 s animation, so deactivation comes after it ends.
  /// </summary>
  public IEnumerator Hide() {                          
    modalPanelObject.transform.GetChild (0).localScale = Vector3.one;
    StartCoroutine(Syrevia.Commons.MoveObjectToPos(modalPanelObject.transform.GetChild(0).gameObject, modalPanelObject.transform.GetChild(0).position, Vector3.zero, 0.3f, true, false, 0f));    
    
    yield return new WaitForSeconds(0.3f);
    
    modalPanelObject.SetActive(false);
  }
}
