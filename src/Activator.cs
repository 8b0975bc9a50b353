using UnityEngine;

public class Activator : MonoBehaviour, IGameInteraction
{
    [SerializeField] private int miniGame = 1;

    public void Interaction()
    {
        Player.Instance.StopUsingJoy();
        StaticSceneManager.MiniGames.StartMiniGame(miniGame);
    }
}
