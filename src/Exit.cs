using UnityEngine;

public class Exit : MonoBehaviour
{

    /// <summary>
    /// Static, so only the first Exit object survives scene loads; later copies stay in their own
    /// scene.
    /// </summary>
    static bool created = false;

    // Start is called before the first frame update
    void Awake()
    {
        if (!created)
        {
            DontDestroyOnLoad(gameObject);
            created = true;
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Escape quits the app from any scene once this object exists.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
