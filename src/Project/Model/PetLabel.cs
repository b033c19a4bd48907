/*
 * Pet kinds numbered from zero; reordering members changes their integer values.
 */
using UnityEngine.Assertions.Must;
namespace  Project.Model
{
    public enum PetLabel
    {
        Wolf,
        Cat,
        Dragon,
        FireDragon,
        Dryad,

    }
}
