/*
 * Extension methods jump a ScrollRect to an edge by setting both normalized axes, where 0 is left
 * or bottom and 1 is right or top.
 */
using UnityEngine;
using UnityEngine.UI;

public static class ScrollRectExtensions {

  public static void ScrollToTop(this ScrollRect scrollRect) {
    scrollRect.normalizedPosition = new Vector2 (0, 1);
  }
  
  public static void ScrollToBottom(this ScrollRect scrollRect) {
    scrollRect.normalizedPosition = new Vector2 (0, 0);
  }
  
  /// <summary>
  /// Both axes are set, so moving left or right also moves the vertical position to the bottom.
  /// </summary>
  public static void ScrollToLeft(this ScrollRect scrollRect) {
    scrollRect.normalizedPosition = new Vector2 (0, 0);
  }
  
  public static void ScrollToRight(this ScrollRect scrollRect) {
    scrollRect.normalizedPosition = new Vector2 (1, 0);
  }
}
