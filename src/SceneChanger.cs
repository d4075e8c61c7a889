using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene by name, so the name must be a scene included in the build.
/// </summary>
public class SceneChanger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ChangeScene(string NextScene)
    {
        SceneManager.LoadScene(NextScene);
    }
}
