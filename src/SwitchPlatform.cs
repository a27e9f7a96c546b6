/*
 * Runs in the editor as well as in play: Start deactivates every object in both lists and then
 * reactivates the AndroidObject entries, and enabling or disabling this component toggles the
 * AndroidObject entries to match.
 */
using UnityEngine;

/*
 * 特定プラットフォームオブジェクトだけ、オンオフする。
 */
[ExecuteInEditMode]
public class SwitchPlatform : MonoBehaviour
{
    public GameObject[] AndroidObject;
    public GameObject[] IOSObject;

    void Start()
    {
        foreach (GameObject go in AndroidObject)
        {
            go.SetActive(false);
        }

        foreach (GameObject go in IOSObject)
        {
            go.SetActive(false);
        }

        Active(true);
    }

    void Update()
    {
    }

    //非アクティブになったときに呼ばれる。
    public void OnDisable()
    {
        Active(false);
    }

    //アクティブになったときに呼ばれる。
    public void OnEnable()
    {
        Active(true);
    }

    private void Active(bool active)
    {
        //Android
        if (AndroidObject != null)
        {
            foreach (GameObject go in AndroidObject)
            {
                // Destroyed or missing entries are skipped.
                if (go)
                {
                    go.SetActive(active);
                }
            }
        }
    }
}
