using UnityEngine;

public class UIManager : MonoBehaviour
{
    [SerializeField] private GameObject interactionButton;

    public static GameObject InteractionButton { get; private set; }

    private void Awake()
    {
        InteractionButton = interactionButton;
    }
}
