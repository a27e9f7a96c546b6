using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scenes of the floors in floor order, loaded from Define.PATH_SCENE_DATA.
/// </summary>
public class SceneData : ScriptableObject
{
    [System.Serializable]
    public class Data
    {
        public string Name;
    }

    public List<Data> List = new List<Data>();
}
