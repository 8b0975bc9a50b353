public interface IGameInteraction
{
    void Interaction();
}
