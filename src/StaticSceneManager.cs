/*
 * Keeps a persistent scene at build index 0 and swaps the others in additively. Index 1 is the
 * menu, index 2 the main game, and every higher index a mini-game stacked on the game scene. A
 * loading canvas is instantiated from the settings asset at startup, shown while a load runs, and
 * hidden once the load's progress passes 0.9. The startup initializer rebuilds this layout when
 * play begins in some other scene. MiniGames treats any loaded scene above index 2 as the current
 * mini-game.
 */
using System.Linq;
using App42Analytics;
using FoodSnake;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loaded at startup from Resources "Settings/InitialSettings"; supplies the loading canvas prefab
/// and the static scene's name.
/// </summary>
[CreateAssetMenu]
public class InitialSettings : ScriptableObject {
    public GameObject LoadingPanelPrefab;

    public string StaticSceneName = "StaticScene";
}

public static class StaticSceneManager {
    public static string StaticSceneName;
    /// <summary>
    /// Assigned in the initializer; every load method below dereferences it, so none can run before
    /// then.
    /// </summary>
    public static GameObject LoadingCanvas { get; private set; }
    public static Scene StaticScene => SceneManager.GetSceneByBuildIndex(0);
    public static Scene Menu => SceneManager.GetSceneByBuildIndex(1);

    /// <summary>
    /// Shows the canvas, finishes any mini-game, and starts unloading the game scene if it is
    /// active. It then loads the menu additively and makes it the active scene once progress
    /// exceeds 0.9.
    /// </summary>
    public static void LoadMenu() {
        Fyber.InterstitialAd.Instance.PauseIntervalAd();
        LoadingCanvas.SetActive(true);
        if (MiniGames.Current != null)
            MiniGames.FinishMiniGame();
        if (SceneManager.GetActiveScene().buildIndex == 2)
            SceneManager.UnloadSceneAsync(2).AsAsyncOperationObservable()
                .Select(x => x.progress)
                .Where(p => p > .9f);
        SceneManager.LoadSceneAsync(1, LoadSceneMode.Additive).AsAsyncOperationObservable()
            .Select(x => x.progress)
            .Where(p => p > .9f).Subscribe(_ => {
                SceneManager.SetActiveScene(Menu);
                LoadingCanvas.SetActive(false);
            });
    }

    /// <summary>
    /// Mirrors LoadMenu for the game scene, restarting the interstitial interval instead of pausing
    /// it.
    /// </summary>
    public static void LoadGameMainScene() {
        Fyber.InterstitialAd.Instance.StartIntervalAd();
        LoadingCanvas.SetActive(true);
        if (MiniGames.Current != null)
            MiniGames.FinishMiniGame();
        if (SceneManager.GetActiveScene().buildIndex == 1)
            SceneManager.UnloadSceneAsync(1).AsAsyncOperationObservable()
                .Select(x => x.progress)
                .Where(p => p > .9f);
        SceneManager.LoadSceneAsync(2, LoadSceneMode.Additive).AsAsyncOperationObservable()
            .Select(x => x.progress)
            .Where(p => p > .9f).Subscribe(_ => {
                SceneManager.SetActiveScene(SceneManager.GetSceneByBuildIndex(2));
                LoadingCanvas.SetActive(false);
            });
    }

    [RuntimeInitializeOnLoadMethod]
    private static void StaticSceneManagerInitializer() {
        var settings = Resources.Load<InitialSettings>("Settings/InitialSettings");
        var scene = SceneManager.GetActiveScene();
        var active = scene.buildIndex;
        StaticSceneName = settings.StaticSceneName;
        if (active == 0) {
            LoadingCanvas = settings.LoadingPanelPrefab.InstantiateMe();
            LoadMenu();
        }
        else {
            SceneManager.LoadSceneAsync(StaticSceneName, LoadSceneMode.Additive).AsAsyncOperationObservable()
                .Select(x => x.progress)
                .Where(p => p > .9f)
                .DistinctUntilChanged()
                .Publish().Apply(o =>
                    o.Subscribe(_ => {
                        SceneManager.UnloadSceneAsync(active);
                        SceneManager.SetActiveScene(StaticScene);
                        LoadingCanvas = settings.LoadingPanelPrefab.InstantiateMe();
                        if (active < 2) {
                            LoadMenu();
                        }
                        else {
                            var o2 = SceneManager.LoadSceneAsync(2, LoadSceneMode.Additive).AsAsyncOperationObservable()
                                .Select(x => x.progress)
                                .Where(p => p > .9f)
                                .DistinctUntilChanged()
                                .Publish();
                            o2.Connect();
                            if (active > 2) {
                                o2.Subscribe(__ => {
                                    SceneManager.LoadSceneAsync(active, LoadSceneMode.Additive).AsAsyncOperationObservable()
                                        .Select(x => x.progress)
                                        .Where(p => p > .9f)
                                        .DistinctUntilChanged()
                                        .Publish().Apply(s => {
                                            s.Subscribe(___ => {
                                                LoadingCanvas.SetActive(false);
                                                SceneManager.SetActiveScene(SceneManager.GetSceneByBuildIndex(active));
                                            });
                                            s.Connect();
                                        });
                                });
                            }
                            else {
                                o2.Subscribe(__ => {
                                    LoadingCanvas.SetActive(false);
                                    Debug.Log(SceneManager.SetActiveScene(SceneManager.GetSceneByBuildIndex(active)));
                                });
                            }
                        }
                    })).Connect();
        }
    }

    /// <summary>
    /// Inverse of StartMiniGame's offset: build index 3 gives mini-game 1, and StartMiniGame(1)
    /// loads build index 3.
    /// </summary>
    public static int GetMiniGameIdx(this Scene s) {
        return s.buildIndex - 2;
    }

    public static class MiniGames {
        /// <summary>
        /// Null when no scene above index 2 is loaded, or when more than one is.
        /// </summary>
        public static Scene? Current => SceneManager.GetAllScenes().Where(s => s.buildIndex > 2).ToArray().Length == 1 ? 
                                            SceneManager.GetAllScenes().Where(s => s.buildIndex > 2).ToArray()[0] : default(Scene?);

        /// <summary>
        /// Throws when i + 2 is not a build index. For example, i = 5 with 6 scenes in the build
        /// gives 7, which is out of range.
        /// </summary>
        public static void StartMiniGame(int i) {
            i += 2;
            if (i < SceneManager.sceneCountInBuildSettings) {
                // Disabled while the mini-game runs; FinishMiniGame re-enables them.
                Player.EnableActivators(false);
                LoadingCanvas.SetActive(true);
                SceneManager.LoadSceneAsync(i, LoadSceneMode.Additive).AsAsyncOperationObservable()
                    .Select(x => x.progress)
                    .Where(p => p > .9f)
                    .Subscribe(_ => {
                        LoadingCanvas.SetActive(false);
                    });
            } else throw new System.ArgumentOutOfRangeException("i");
        }

        public static void FinishMiniGame() {
            Player.EnableActivators(true);
            LoadingCanvas.SetActive(true);
            if (Current != null)
            {
                // The canvas stays visible until unload progress passes 0.9. DistinctUntilChanged
                // lets the bool change from false to true only once.
                SceneManager.UnloadSceneAsync(Current.Value).AsAsyncOperationObservable()
                    .Select(x => x.progress > .9f)
                    .DistinctUntilChanged()
                    .Subscribe(x => LoadingCanvas.SetActive(!x));
                Player.EnableActivators(true);
                Player.Instance.StartUsingJoy();
            }
        }
    }
}
