namespace DZ_RPG_Engine
{
    public enum WeaponType
    {
        oneHand,
        sheld,
        twoHand,
        bow,
        crossbow
    }
}
