// One gun of each type is kept in the loadout; the sniper counts as a Rifle, the shotgun as a HandGun.
public enum GunTypeEnum
{
    Rifle,
    HandGun
}
