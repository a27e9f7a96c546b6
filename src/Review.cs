/*
 * Shows a text panel that asks for a review. Accepting stores IsReview in the saved config, closes
 * the panel and opens the review page for APP_ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class Review : MonoBehaviour
{
  public GameObject UI;
  public Text Comment;

  //--------------------------------------------
  // Event

  void Start()
  {
  }

  void Update()
  {
    // The back key closes the panel only while it is shown.
    if (UIHelper.OnBackKey() && UI.activeSelf) { OnClose(); }
  }

  //--------------------------------------------

  public void OnOpen(string text)
  {
    UI.SetActive(true);
    Comment.text = text;
    UIHelper.IsShowUI = true;
  }

  public void OnClose()
  {
    UI.SetActive(false);
    UIHelper.IsShowUI = false;
  }

  public void OnOpenReview()
  {
    Singleton<SaveManager>.Instance.Config.IsReview = true;
    Singleton<SaveManager>.Instance.Save();
    OnClose();
    Plugins.ShowReviewPage(Define.APP_ID);
  }

  //--------------------------------------------

  public bool Active
  {
    get { return UI.activeSelf; }
  }
}
