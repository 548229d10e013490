/*
 * Names double as Animator state and bool names, as Dodge does.
 */
namespace ProjectAsteroid
{
    public enum CharacterStateEnum
    {
        Dodge
    }
}
