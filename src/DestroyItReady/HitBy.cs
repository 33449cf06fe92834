namespace DestroyItReady
{
    /// <summary>
    /// This enum is used to bitmask what type of weapon impact causes DamageOnHit script to apply damage.
    /// </summary>
    [System.FlagsAttribute]
    public enum HitBy { Bullet = 1, Cannonball = 2, Axe = 4 } // binary (2^0=1, 2^1=2, 2^2=4)
}
