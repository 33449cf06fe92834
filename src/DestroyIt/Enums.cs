namespace DestroyIt
{
    /// <summary>
    /// This enum specifies the direction a destructible should face as it slides up.
    /// </summary>
    public enum FacingDirection { None, FollowedObject, FixedPosition }

    /// <summary>
    /// This enum specifies the direction a destructible should move when withdrawing.
    /// </summary>
    public enum MoveDirection { Up, Down }

    /// <summary>
    /// This enum specifies how the Destructible is destroyed when its health drops to zero.
    /// </summary>
    public enum DestructionType { ParticleEffect }

    /// <summary>
    /// This enum is used to bitmask what type of weapon impact causes DamageOnHit script to apply damage.
    /// </summary>
	[System.FlagsAttribute]
	public enum HitBy { Bullet = 1, Cannonball = 2, Axe = 4 } // binary (2^0=1, 2^1=2, 2^2=4)

    /// <summary>
    /// This enum is used for indicating which weapon is being employed by an attacker against a destructible.
    /// </summary>
    public enum WeaponType { Cannonball, Rocket, Gun, Nuke, Melee, RepairWrench }
}
