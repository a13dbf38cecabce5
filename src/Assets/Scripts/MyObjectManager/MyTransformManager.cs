/*
 * Static helpers over direct children: listing a transform's children and switching the children
 * of several objects on or off.
 */
using UnityEngine;

namespace MyObjectManager
{
    public class MyTransformManager : MonoBehaviour {


        public MyTransformManager()
        {
        }
        
        /// <summary>
        /// Children come in sibling order, and the array is empty when there are none.
        /// </summary>
        public static Transform[] GetChildern( Transform parent)
        {
            Transform[] results = new Transform[parent.childCount];
            
            for(int i = 0; i < results.Length; i ++)
            {
                results[i] = parent.GetChild(i);
            }
            
            return results;
        }
        
        /// <summary>
        /// Sets the active state of each direct child of each object in parent. The objects
        /// themselves and deeper descendants keep their own active flag.
        /// </summary>
        public static void EnableChilfren( bool condition, GameObject[] parent)
        {
            for(int i = 0; i < parent.Length; i++)
            {
            
                for(int j = 0; j < parent[i].transform.childCount; j ++)
                {
                    parent[i].transform.GetChild(j).gameObject.SetActive(condition);
                }
            }
        }
    }
}
