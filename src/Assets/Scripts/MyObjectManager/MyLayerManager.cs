/*
 * Empty component with only an explicit, empty constructor and no behaviour.
 */
using UnityEngine;

namespace MyObjectManager
{
    public class MyLayerManager : MonoBehaviour {

        public MyLayerManager()
        {
        }
    }
}
