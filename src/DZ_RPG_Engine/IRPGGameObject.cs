namespace DZ_RPG_Engine
{
    public interface IRPGGameObject
    {
    }
}
