/*
 * Stores player progress in PlayerPrefs as one int per key, with the holder's class name as the
 * key. Each SavableInt subscribes its OnSave, OnLoad and OnReset to three static events in its
 * constructor, so SaveTrigger, LoadTrigger and ResetTrigger reach every holder created so far.
 * Money and Record keep a lazy singleton behind a static Value. The Selected classes reload on
 * every read and save on every write. The Data classes keep ownership as a bitmask in which bit n
 * set means item n is bought.
 */
using UnityEngine;

namespace SaveGame {
    public class SaveProfileManager : MonoBehaviour {
        /// <summary>
        /// Found on first access; stays null while no such component exists in the loaded scenes.
        /// </summary>
        private static SaveProfileManager _instance;
        public delegate void SaveCallback();
        public delegate void LoadCallback();
        public delegate void ResetCallback();

        public static SaveProfileManager Instance {
            get {
                if (_instance == null) {
                    _instance = FindObjectOfType<SaveProfileManager>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Shared by all SavableInt instances; raised only through the Trigger methods below.
        /// </summary>
        private static event SaveCallback Save;
        private static event LoadCallback Load;

        private static event ResetCallback Reset;

        /// <summary>
        /// Contract each saved value implements so the static events can reach it.
        /// </summary>
        public interface ISaveCallbackReciver
        {
            void OnSave();
            void OnLoad();
            void OnReset();
        }

        /// <summary>
        /// The value lives in memory and is written to PlayerPrefs under Name.
        /// </summary>
        public class SavableInt : ISaveCallbackReciver {
            protected int value;
            public SavableInt() {
                Save += OnSave;
                Load += OnLoad;
                Reset += OnReset;
            }

            /// <summary>
            /// The key is the runtime class name, for example "SelectedSkin" for the skin field, so
            /// two instances of one class share a key.
            /// </summary>
            public virtual string Name => GetType().Name;

            /// <summary>
            /// When the key is missing, OnReset runs instead, which in this base class writes the
            /// current in-memory value.
            /// </summary>
            public virtual void OnLoad() {
                if (PlayerPrefs.HasKey(Name))
                    value = PlayerPrefs.GetInt(Name);
                else OnReset();
            }

            /// <summary>
            /// Deletes the key and then saves again, so after a reset the key holds whatever value
            /// is in memory, not zero.
            /// </summary>
            public virtual void OnReset() {
                PlayerPrefs.DeleteKey(Name);
                OnSave();
            }

            public virtual void OnSave() {
                PlayerPrefs.SetInt(Name, value);
            }
        }

        public sealed class Money : SavableInt {
            static Money _instance;
            public Money(){
                OnLoad();
            }

            /// <summary>
            /// Created on first Value access; the constructor loads the saved amount.
            /// </summary>
            private static Money Instance {
                get {
                    if (_instance == null) {
                        _instance = new Money();
                        _instance.OnLoad();
                    }
                    return _instance;
                }
            }

            /// <summary>
            /// Every write is saved at once.
            /// </summary>
            public static int Value {
                get {
                    return Instance.value;
                }
                set {
                    Instance.value = value;
                    Instance.OnSave();
                }
            }

            public override void OnSave() {
                base.OnSave();
            }

            /// <summary>
            /// Unlike the base class, this zeroes the value and leaves the key absent until the
            /// next save.
            /// </summary>
            public override void OnReset() {
                PlayerPrefs.DeleteKey(Name);
                value = 0;
            }
        }

        public sealed class Record : SavableInt {
            static Record _instance;
            public Record(){
                OnLoad();
            }

            private static Record Instance {
                get {
                    if (_instance == null) {
                        _instance = new Record();
                        _instance.OnLoad();
                    }
                    return _instance;
                }
            }

            public static int Value {
                get {
                    return Instance.value;
                }
                set {
                    // Only a higher value is kept: with 50 stored, setting 40 changes nothing and
                    // setting 60 saves 60.
                    if (value > Instance.value) {
                        Instance.value = value;
                        Instance.OnSave();
                    }
                }
            }

            public override void OnSave() {
                base.OnSave();
            }

            public override void OnReset() {
                PlayerPrefs.DeleteKey(Name);
                value = 0;
            }
        }

        public class SelectedPants : SavableInt {
            public int Number {
                // Each read reloads from PlayerPrefs, so a write through another instance of the
                // same class shows up on the next read.
                get { OnLoad(); return value; }
                set { this.value = value; OnSave(); }
            }
        }

        public class SelectedSkin : SavableInt {
            public int Number {
                get { OnLoad(); return value; }
                set { this.value = value; OnSave(); }
            }
        }

        public class SelectedHat : SavableInt {
            public int Number {
                get { OnLoad(); return value; }
                set { this.value = value; OnSave(); }
            }
        }

        public class SelectedSash : SavableInt {
            public int Number {
                get { OnLoad(); return value; }
                set { this.value = value; OnSave(); }
            }
        }

        public class SelectedBoots : SavableInt {
            public int Number {
                get { OnLoad(); return value; }
                set { this.value = value; OnSave(); }
            }
        }

        /// <summary>
        /// One current selection for each item category.
        /// </summary>
        public static SelectedPants pants = new SelectedPants();
        public static SelectedSkin skin = new SelectedSkin();
        public static SelectedHat hat = new SelectedHat();
        public static SelectedSash sash = new SelectedSash();
        public static SelectedBoots boots = new SelectedBoots();
        
        /// <summary>
        /// Bit n of value marks item n as bought. Because the shift is on a 32-bit int, item
        /// numbers must be 0–31.
        /// </summary>
        public abstract class Data : SavableInt {
            protected Data() { }
            
            /// <summary>
            /// Reloads first, then tests the bit. With value 5 (binary 101), items 0 and 2 are
            /// bought and IsBought(1) is false.
            /// </summary>
            public bool IsBought(int number) {
                OnLoad();
                return ((1 << number) & value) != 0;
            }

            /// <summary>
            /// ORs the bit in and saves, so buying an item that is already owned leaves the mask
            /// unchanged.
            /// </summary>
            public void OnBuy(int number) {
                value |= (1 << number);
                OnSave();
            }
        }

        public sealed class SkinData : Data {
            public SkinData()
            {
                // The base constructor does not load, so value is 0 here and becomes 1, marking
                // item 0 as owned. On the first OnLoad with no saved key, OnReset writes this 1. A
                // saved key replaces it.
                if (value == 0) value = 1;
            }
        }

        public sealed class HatsData : Data {
            public HatsData()
            {
                if (value == 0) value = 1;
            }
        }

        public sealed class PantsData : Data {
            public PantsData()
            {
                if (value == 0) value = 1;
            }
        }

        public sealed class SashesData : Data
        {
            public SashesData()
            {
                if (value == 0) value = 1;
            }
        }

        public sealed class BootsData : Data
        {
            public BootsData()
            {
                if (value == 0) value = 1;
            }
        }

        /// <summary>
        /// Runs OnSave on every holder subscribed so far.
        /// </summary>
        public static void SaveTrigger(){
            Save();
        }

        public static void LoadTrigger(){
            Load();
        }

        public static void ResetTrigger(){
            Reset();
        }

        /// <summary>
        /// Returns true once per stored profile. The first call writes "First", and later calls
        /// find it.
        /// </summary>
        public static bool IsFirstBuy(){
            if (PlayerPrefs.HasKey("First")) return false;
            PlayerPrefs.SetInt("First", 1);
            return true;
        }

        public static SkinData skinData = new SkinData();
        public static HatsData hatsData = new HatsData();
        public static PantsData pantsData = new PantsData();
        public static SashesData sashesData = new SashesData();
        public static BootsData bootsData = new BootsData();
    }    
}
