using UnityEngine;

/// <summary>
/// Instance finds the live T among the loaded objects and keeps it until that one is destroyed.
/// Null when there is none.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _Instance;

    public static T Instance
    {
        get {
            // Object の == は破棄済みでも null になるので、その時は探し直す.
            if( _Instance == null ) {
                _Instance = FindObjectOfType<T>();
            }
            return _Instance;
        }
    }
}
