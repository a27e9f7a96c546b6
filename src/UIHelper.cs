/*
 * Holds a global UI-shown flag and reports an Escape key release.
 */
using UnityEngine;

public class UIHelper : Object
{
  public static bool IsShowUI
  {
    get;
    set;
  }

  public static bool OnBackKey()
  {
    return Input.GetKeyUp(KeyCode.Escape);
  }
}
