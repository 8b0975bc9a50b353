using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopUp : MonoBehaviour
{
    public virtual void GoToMenu()
    {
        StaticSceneManager.LoadMenu();
    }

    public virtual void GoToShop()
    {
        // The menu's screen is the shop.
        StaticSceneManager.LoadMenu();
    }

    public virtual void Replay()
    {
        Time.timeScale = 1;
        // LoadGameMainScene unloads only the menu, so the old main scene goes first.
        if (SceneManager.GetAllScenes().Any(s => s.buildIndex == 2))
            SceneManager.UnloadSceneAsync(2);
        StaticSceneManager.LoadGameMainScene();
    }
}
