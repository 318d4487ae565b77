using UnityEngine;

namespace Zi
{
    /// <summary>
    /// Base of the boot views. Behaviour comes from the logic each view attaches.
    /// </summary>
    public class View : MonoBehaviour
    {
    }
}

namespace Norvotor
{
    /// <summary>
    /// Base of the game views. Behaviour comes from the logic each view attaches.
    /// </summary>
    public class View : MonoBehaviour
    {
    }
}
