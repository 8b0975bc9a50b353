/*
 * Runs the shop screen. Awake copies each skin's price from the skins settings. Start then gathers
 * every ShopPanel child, inactive ones included, and raises the static Initialization event with
 * the shared item prefab, those prices and the sprites under Resources/SkinsImages. It also binds
 * the money label to the saved money value. The static Instance is set only at the end of Start,
 * so ShowNoMoneyPanel depends on Start having run, and the reward methods add a remote-config
 * amount to the saved money.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using DG.Tweening;
using SaveGame;

namespace FoodSnake
{
    public class ShopManager : MonoBehaviour
    {
        #region Initialization

        [SerializeField]
        private int[] _skinPrices;
        public static event TabInitialization Initialization;
        public class TabInitArgs: EventArgs
        {
            public GameObject skinItem, locationItem;
            public Sprite[] skinImages;
            public int[] skinsPrices;
        }
        public delegate void TabInitialization(ShopManager sManager, TabInitArgs args);

        List<ShopPanel> _tabs;

        void Awake()
        {
            // This runs in Awake so the prices are ready before Start raises Initialization; they
            // keep the order of skins.Skins.
            _skinPrices = skins.Skins.Select(s => s.Price).ToArray();
        }

        public void OnInitialization()
        {
            if (Initialization != null)
                Initialization(this, new TabInitArgs
                {
                    skinItem = buyableItem,
                    locationItem = buyableItem,
                    skinsPrices = _skinPrices,
                    skinImages = Resources.LoadAll<Sprite>("SkinsImages")
                });
        }
        #endregion

        public Sprite activeBar;
        public Sprite inactiveBar;

        public GameObject buyableItem;
        public GameObject NoMoneyPopUp;

        public Text MoneyText;

        public PlayerSkinsSettings skins;

        public ShopPanel currentTab;


        void Start()
        {
            _tabs = GetComponentsInChildren<ShopPanel>(true).ToList();
            OnInitialization();

            this.ObserveEveryValueChanged(_ => SaveProfileManager.Money.Value)
                .SubscribeToText(MoneyText);

            Instance = this;
        }
        static ShopManager Instance { get; set; }
        private void OnEnable()
        {
            // Only the first Toggle found, inactive ones included, is switched on. OnDisable turns
            // every toggle off, so each opening of the shop starts on that first tab.
            GetComponentInChildren<Toggle>(true).isOn = true;
            Observable.NextFrame().Subscribe(_ =>
            {
                App42Analytics.App42Display.Instance.pSetEventStr("Shop");
            });
        }
        private void OnDisable()
        {
            App42Analytics.App42Display.Instance.pSetEventStr("Close Shop");

            var toggles = GetComponentsInChildren<Toggle>(true);
            foreach (var item in toggles)
            {
                item.isOn = false;
            }
        }
        public void StartGame()
        {
            // Clears every handler from the static event so that subscribers from this scene are
            // not kept and called after the next scene loads.
            Initialization = null;
            Time.timeScale = 1;
            StaticSceneManager.LoadGameMainScene();
        }

        public static void ShowNoMoneyPanel(bool show)
        {
            Instance.NoMoneyPopUp.SetActive(show);
        }
        public void RewardNoMoney()
        {
            App42Analytics.App42Display.Instance.pSetEventStr("Reward No Money Earned");
            // The remote-config value is cast to int, so any fractional part is dropped; for
            // example, 25.9 adds 25.
            SaveProfileManager.Money.Value += (int)RemoteConfig.GetDelay("reward2");
        }

        public void RewardShop()
        {
            App42Analytics.App42Display.Instance.pSetEventStr("Reward Shop Earned");
            SaveProfileManager.Money.Value += (int)RemoteConfig.GetDelay("reward1");
        }
    }
}
