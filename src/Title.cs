using UnityEngine;
using UnityEngine.SceneManagement;

public class Title : MonoBehaviour
{
    // Start is called before the first frame update.
    void Start()
    {

    }

    // Update is called once per frame.
    void Update()
    {

    }
    //For the game's title, click to start the game; for the instruction scene, click to start actual game;
    //for the endscreen scene, reload the game.
    public void StartGame()
    {
        string sceneName = SceneManager.GetActiveScene().name;
        // Scenes load by build index, so reordering the build scene list changes where each click
        // leads. Any other scene name does nothing.
        if (sceneName == "Title")
        {
            SceneManager.LoadScene(2);
            return;
        }
        if (sceneName == "Instruction")
        {
            SceneManager.LoadScene(3);
            return;
        }
        if (sceneName == "EndScreen")
        {
            SceneManager.LoadScene(1);
            return;
        }
    }
}
