/*
 * Controls a level. Start raycasts screen points onto the ground, moves the surrounding cameras
 * and stores two ground corners in levelConstraints. It then starts a one-second survival timer
 * that also raises the saved record, and follows saved money to build this level's reward for two
 * labels. Pause and Lose stop time by setting timeScale to 0 and show an interstitial ad, and Lose
 * also runs when the Player enters this object's trigger. Start sets the static Instance and
 * player that RandomDummy and Lose depend on.
 */
using System.Collections.Generic;
using TaskSystem;
using Tools;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelController : MonoBehaviour
{
    public static Player player;
    private int reward = 0;
    [SerializeField]
    private Camera mainCam;

    [SerializeField]
    private List<Camera> _cameras;

    [SerializeField]
    private GameObject _foodDummiesContainer;

    [SerializeField]
    private AudioClip loseSound;

    public static Vector3[] levelConstraints = new Vector3[2];

    [Header("Dificulty")]
    [SerializeField]
    private int difficultyLevel = 0;

    [Header("UI")]
    public Text MoneyText;
    public Text RewardText;
    public Text RewardTextLW;
    public Text TimeText;
    public Text RecordText;
    public GameObject LoseWindow;
    private int timer = 0;

    public static Transform RandomDummy()
    {
        return Instance._foodDummiesContainer.transform.RandomChild();
    }
    
    static LevelController Instance { get; set; }

    Vector3 levelCenter;
    /// <summary>
    /// Yields eight points clockwise from bottom-left: bottom-middle, bottom-right, right-middle,
    /// top-right, top-middle, top-left and left-middle. Index i selects _cameras[i], so that list
    /// needs eight cameras in this order.
    /// </summary>
    IEnumerable<Vector3> ScreenPos()
    {
        yield return Vector3.zero;
        yield return Vector3.right * Screen.width / 2;
        yield return Vector3.right * Screen.width;
        yield return Vector3.right * Screen.width + Vector3.up * Screen.height / 2;
        yield return Vector3.right * Screen.width + Vector3.up * Screen.height;
        yield return Vector3.right * Screen.width / 2 + Vector3.up * Screen.height;
        yield return Vector3.up * Screen.height;
        yield return Vector3.up * Screen.height / 2;
    }

    void Start()
    {
        Instance = this;

        player = FindObjectOfType<Player>();

        RaycastHit hitInfo;
        if (new Vector3(Screen.width / 2, Screen.height / 2).RaycastFromScreen(mainCam, out hitInfo))
            levelCenter = hitInfo.point;

        int i = -1;
        foreach (var v in ScreenPos())
        {
            // The index is incremented before the miss check, so a point whose ray misses still
            // uses up its index and later cameras stay aligned.
            i++;
            if (!v.RaycastFromScreen(mainCam, out hitInfo, 500, 1 << LayerMask.NameToLayer("Ground")))
                continue;

            // Each camera moves by twice the offset of its ground point from the centre; for
            // example, a point 10 units right of centre moves that camera 20 units right.
            _cameras[i].transform.position += (hitInfo.point - levelCenter) * 2;

            // The bottom-left (index 0) and top-right (index 4) ground points bound the level.
            if (i == 0)
                levelConstraints[0] = hitInfo.point;
            if (i == 4)
                levelConstraints[1] = hitInfo.point;
        }

        // Таймер для поиграть
        Observable.Timer(System.TimeSpan.Zero, System.TimeSpan.FromSeconds(1))
            .Subscribe(_ =>
            {
                // The first tick fires at once, so timer reads 1 right away. Times are shown as
                // minutes:seconds without padding, so 125 shows as 2:5.
                timer++;
                if (timer > SaveGame.SaveProfileManager.Record.Value)
                    SaveGame.SaveProfileManager.Record.Value = timer;
                var rec = SaveGame.SaveProfileManager.Record.Value;
                RecordText.text = (rec / 60).ToString() + ":" + (rec % 60).ToString();
                TimeText.text = (timer / 60).ToString() + ":" + (timer % 60).ToString();
            })
            .AddTo(this);

        // Подсчет очков
        this.ObserveEveryValueChanged(_ => SaveGame.SaveProfileManager.Money.Value)
            .TakeUntilDestroy(this)
            .DistinctUntilChanged()
            .Pairwise()
            .Subscribe(pair =>
            {
                // Pairwise needs two values, so the money first observed is not counted. Each
                // later change adds its delta: going from 100 to 130 adds 30, and spending
                // subtracts.
                reward += SaveGame.SaveProfileManager.Money.Value - pair.Previous;
            })
            .AddTo(this);

        // Подписка на счетчики
        this.ObserveEveryValueChanged(_ => SaveGame.SaveProfileManager.Money.Value)
            .SubscribeToText(MoneyText)
            .AddTo(this);
        this.ObserveEveryValueChanged(_ => reward)
            .SubscribeToText(RewardText)
            .AddTo(this);
        this.ObserveEveryValueChanged(_ => reward)
            .SubscribeToText(RewardTextLW)
            .AddTo(this);
    }

    private void SpawnBot()
    {
        float r = Random.value;
        // c is 1+2+…+difficultyLevel, so the weights i/c sum to 1. At difficulty 3, c is 6 and the
        // cumulative thresholds are 1/6, 1/2 and 1. At difficulty 0 the loop is skipped.
        float c = (1 + difficultyLevel) * difficultyLevel / 2.0f;

        float p = 0;
        Transform dummy = RandomDummy();
        for (int i = 1; i <= difficultyLevel; i++)
        {
            p += i / c;
            if (r < p)
            {
                return;
            }
        }
    }

    // Пауза
    public void Pause(bool show)
    {
        if (show)
        {
            Time.timeScale = 0;
            Fyber.InterstitialAd.Instance.Show("pause");
            App42Analytics.App42Display.Instance.pSetEventStr("Pause");
        }
        else
        {
            Time.timeScale = 1;
            App42Analytics.App42Display.Instance.pSetEventStr("Tap Resume PW");
        }
    }

    private void OnDestroy()
    {
        return;
    }

    private void OnTriggerEnter(Collider other)
    {
        //если игрок зашел в окружность, которая показывает границу уровня - значит проиграл
        if (other.GetComponent<Player>())
        {
            Lose();
        }
    }

    public void Lose()
    {
        Time.timeScale = 0;
        player.GetComponent<AudioSource>().PlayOneShot(loseSound);
        Fyber.InterstitialAd.Instance.Show("lose");
        LoseWindow.SetActive(true);
    }

    public void OnDrawGizmos()
    {
        for (int i = 0; i < _foodDummiesContainer.transform.childCount; i++)
        {
            using (new GizmoSetup(Color.cyan))
            {
                // Draws a cyan sphere of radius 1 in the editor at each food dummy's position.
                Gizmos.DrawSphere(_foodDummiesContainer.transform.GetChild(i).position, 1);
            }
        }
    }
}
