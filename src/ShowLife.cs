using UnityEngine;
using UnityEngine.UI;


public class ShowLife : MonoBehaviour
{
  public Text TextLife;
  public Text TextLifeTime;

  // Use this for initialization
  void Start()
  {
  }

  // Update is called once per frame
  void Update()
  {
    this.TextLife.text = string.Format("{0}/{1}", Singleton<LifeManager>.Instance.Life, Singleton<LifeManager>.Instance.LifeMax);

    // The countdown only shows while lives are below max; at max there is nothing to refill.
    if (Singleton<LifeManager>.Instance.Life < Singleton<LifeManager>.Instance.LifeMax)
    {
      // Seconds are padded to two digits: 65 seconds shows as "(1:05)".
      this.TextLifeTime.text = string.Format("({0}:{1:00})", Singleton<LifeManager>.Instance.LifeRestSec / 60,
                                                          Singleton<LifeManager>.Instance.LifeRestSec % 60);
    }
    else
    {
      this.TextLifeTime.text = "--:--";
    }
  }
}
