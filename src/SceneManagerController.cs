using UnityEngine.SceneManagement;
using UnityEngine;

/*Essa classe que controla qual cena está em execução. 
 *ela verifica e descarrega as cenas de acordo com que queremos no momento
 *dessa forma conseguimos implementar várias cenas e utilizar somente uma câmera.
*/
public class SceneManagerController : MonoBehaviour
{
    public static SceneManagerController Instance => _instance;
    private static SceneManagerController _instance;

    private void Awake()
    {
        // The first instance is kept. A later copy destroys its own GameObject.
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            _instance = this;
        }

    }

    public void GoToSceneByName(string SceneName)
    {
        // Single mode closes every open scene before loading; the additive methods below keep them
        // open.
        SceneManager.LoadScene(SceneName, LoadSceneMode.Single);
    }

    public void GoToSceneByIndex(int SceneIndex)
    {
        SceneManager.LoadScene(SceneIndex, LoadSceneMode.Single);
    }

    public void LoadSceneByName(string SceneName)
    {
        SceneManager.LoadScene(SceneName, LoadSceneMode.Additive);
    }

    public void LoadSceneByIndex(int SceneIndex)
    {
        SceneManager.LoadScene(SceneIndex, LoadSceneMode.Additive);
    }

    public void UnloadSceneByName(string SceneName)
    {
        // Asynchronous: the scene is still present until the returned operation completes.
        SceneManager.UnloadSceneAsync(SceneName);
    }

    public void UnloadSceneByIndex(int SceneIndex)
    {
        SceneManager.UnloadSceneAsync(SceneIndex);
    }

    public void ExitGame()
    {
        // Has no effect when running inside the editor.
        Application.Quit();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
