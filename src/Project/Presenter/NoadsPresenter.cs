/*
 * Declares an empty MonoBehaviour presenter with no fields or behaviour.
 */
using UnityEngine;

namespace Project.Presenter
{
    public class NoadsPresenter : MonoBehaviour
    {
        
    }
}
