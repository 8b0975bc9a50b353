using UnityEngine;

public class PlayerSkinsSettings : ScriptableObject
{
    public Skin[] Skins;

    [System.Serializable]
    public class Skin
    {
        public int Price;
    }
}
