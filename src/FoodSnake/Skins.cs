/*
 * Builds one shop tile for each skin price and lets the player buy or select skins. OnInit clones
 * the item prefab into the scroll content, fills in each tile's image, title and price text, and
 * wires its button to Buy with that tile's index. The index is both the tile's position in _items
 * and the bit number in the saved skin bitmask. Buy spends money on an unowned skin, then moves
 * the "Selected" animator flag to the chosen skin once it is owned. OnSelection shows or hides the
 * list and resyncs every tile's flags from saved data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

namespace FoodSnake {
	
    public sealed class Skins : ShopPanel {
        /// <summary>
        /// Same array as args.skinsPrices, so _prices[n] is the price of tile n.
        /// </summary>
        private int[] _prices;
        [SerializeField]
        private ScrollRect content;

        /// <summary>
        /// One Animator per tile, in creation order; list index equals skin number.
        /// </summary>
        private List<Animator> _items = new List<Animator>();

        private void Buy(int number) {
            Debug.Log("Buy" + number);
            // Only an unowned skin is paid for; an owned one goes straight to selection.
            if (!SaveGame.SaveProfileManager.skinData.IsBought(number))
            {
                // Equal funds are enough: with 100 coins and a price of 100 the purchase goes
                // through and leaves 0.
                if (SaveGame.SaveProfileManager.Money.Value >= _prices[number])
                {
                    App42Analytics.App42Display.Instance.pSetEventKeyVal("Buy Skin", number.ToString());
                    SaveGame.SaveProfileManager.Money.Value -= _prices[number];
                    _items[number].SetBool("Bought", true);
                    // Sets bit number in the saved mask, so the ownership check below passes and
                    // the new skin is selected right after buying.
                    SaveGame.SaveProfileManager.skinData.OnBuy(number);
                    Fyber.InterstitialAd.Instance.Show("buyitem");
                }
                else {
                    ShopManager.ShowNoMoneyPanel(true);
                }
            }

            // Stops here when the purchase failed for lack of money.
            if (!SaveGame.SaveProfileManager.skinData.IsBought(number)) return;

            // The old tile is cleared before skin.Number is overwritten, because the old number is
            // read from saved data at this point.
            _items[SaveGame.SaveProfileManager.skin.Number].SetBool("Selected", false);
            SaveGame.SaveProfileManager.skin.Number = number;
            _items[number].SetBool("Selected", true);
        }

        public override void OnInit(ShopManager sManager, ShopManager.TabInitArgs args) {
            _items = new List<Animator>();
            // skinImages must have at least as many entries as skinsPrices.
            _prices = args.skinsPrices;
            foreach (var price in args.skinsPrices) {
                var newItem = Instantiate(args.locationItem, content.content);
                _items.Add(newItem.GetComponent<Animator>());
                _items[_items.Count - 1].transform.localScale = Vector3.one;
                // _items.Count - 1 is the index of the tile just added, used as its skin number.
                _items[_items.Count - 1].SetBool("Bought", SaveGame.SaveProfileManager.skinData.IsBought(_items.Count - 1));
                var img = _items[_items.Count - 1].transform.Find("Image").GetComponent<Image>();
                img.preserveAspect = true;
                img.sprite = args.skinImages[_items.Count - 1];

                var t = _items[_items.Count - 1].transform.Find("Title").GetComponent<Text>();
                // Titles are 1-based: tile 0 shows "FAMILY 1".
                t.text = "FAMILY " + _items.Count;

                var b = _items[_items.Count - 1].transform.Find("Button").GetComponent<Button>();
                // Copied into a local declared inside the loop, so each button's listener keeps
                // its own index.
                var itemnumber = _items.Count - 1;
                b.onClick.AddListener(() => Buy(itemnumber));
                
                var c = b.GetComponentInChildren<Text>();
                c.text = args.skinsPrices[_items.Count - 1].ToString();

            }
            // The saved skin number must be below the number of prices, or this indexing throws.
            _items[SaveGame.SaveProfileManager.skin.Number].SetBool("Selected", true);
            content.gameObject.SetActive(true);
            if (_items == null) {
                Debug.LogError("дичь");
                return;
            }
            for (var i = 0; i < _items.Count; i++) {
                _items[i].SetBool("Bought", SaveGame.SaveProfileManager.skinData.IsBought(i));
                _items[i].SetBool("Selected", SaveGame.SaveProfileManager.skin.Number == i);
            }
        }

        public void OnSelection(bool state) {
            content.gameObject.SetActive(state);
            // Hiding the list needs no flag update.
            if (!state) return;

            if (_items == null)
            {
                Debug.LogError("дичь");
                return;
            }
            
            // Tiles are refreshed on every opening so they match the saved ownership and selection
            // at that moment.
            for (var i = 0; i < _items.Count; i++)
            {
                _items[i].SetBool("Bought", SaveGame.SaveProfileManager.skinData.IsBought(i));
                _items[i].SetBool("Selected", SaveGame.SaveProfileManager.skin.Number == i);
            }
        }
    }
}
