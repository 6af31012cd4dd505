using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Redirects to the main menu only on the first Start, so returning to this scene later
        // does not redirect again.
        if(Constants.firsttime == false)
        {
            SceneManager.LoadScene("mainmenu");
            Constants.firsttime = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void loadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
