using UnityEngine;

/// <summary>
/// Keeps the level being played across scenes, and the prefab loaded for it.
/// </summary>
public class LevelLoader : MonoBehaviour
{
    public static LevelLoader instance = null;

    public int level;

    /// <summary>
    /// The prefab of the level, put under the Board when the Main scene starts.
    /// </summary>
    public GameObject levelPrefab;

    void Awake()
    {
        // The first LevelLoader survives scene loads; a later copy destroys its own object.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void LoadLevel()
    {
        levelPrefab = Resources.Load(Config.LevelGo() + level) as GameObject;
    }
}
