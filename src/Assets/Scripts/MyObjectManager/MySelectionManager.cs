/*
 * Collects the direct children of a GameObject into an array, or logs a message when there is no
 * object or it has no children.
 */
using UnityEngine;

namespace MyObjectManager
{
    public class MySelectionManager : MonoBehaviour {
    
        public MySelectionManager()
        {
        }
        
        /// <summary>
        /// Returns null, not an empty array, when myParent is null or destroyed (the bool cast is
        /// Unity's existence check) or has no children. Otherwise the children come in
        /// sibling-index order.
        /// </summary>
        public static GameObject[] SelectChildren( GameObject myParent)
        {
            GameObject[] children = null;
            Transform parent;
            
            
            if( (bool) myParent)
            {
                parent = myParent.transform;
                
                if( parent.childCount != 0)
                {

                    children = new GameObject[parent.childCount];

                    for( int i = 0; i < parent.childCount; i++)
                    {
                        children[i] = parent.GetChild(i).gameObject;
                    }
                }
                else
                {
                    Debug.Log("Object has no Children");
                }
            }
            else
            {
            
                Debug.Log("select one Object");
            }
            
            
            
            return children;
        }
    }
}
