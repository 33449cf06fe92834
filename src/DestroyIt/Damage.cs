/*
 * Declares a contract for anything carrying a readable and writable integer damage amount.
 */
namespace DestroyIt
{
    public interface Damage
    {
        int DamageAmount { get; set; }
    }
}
