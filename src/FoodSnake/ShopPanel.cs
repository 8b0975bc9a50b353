using UnityEngine;

namespace FoodSnake
{
    public abstract class ShopPanel : MonoBehaviour
    {
        public abstract void OnInit(ShopManager sManager, ShopManager.TabInitArgs args);

        protected virtual void Awake()
        {
            ShopManager.Initialization += OnInit;
        }
    }
}
