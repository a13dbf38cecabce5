/*
 * Tests whether two boxes overlap in the XY plane, for Bounds ignoring z and for Rect. An axis
 * passes when the first box's min lies strictly inside the second, its max lies strictly inside,
 * or it spans the second; both axes must pass. Edges that only touch, such as x [0,2] against
 * [2,4], count as no overlap.
 */
using UnityEngine;

namespace MyObjectManager
{
    public class MyIntersections : MonoBehaviour {
    
        public MyIntersections()
        {
        }
        
        public static bool ZindependentIntersection(Bounds source, Bounds target)
        {
            bool result = false;
            
            // Example: source x [0,2] against target x [1,3] passes on the second case, since 2 <
            // 3 and 2 > 1.
            bool xAxis = (source.min.x > target.min.x) && (source.min.x < target.max.x) || (source.max.x < target.max.x) && (source.max.x > target.min.x) || (source.min.x <= target.min.x) && (source.max.x >= target.max.x);
            
            bool yAxis = (source.min.y > target.min.y) && (source.min.y < target.max.y) || (source.max.y < target.max.y) && (source.max.y > target.min.y) || (source.min.y <= target.min.y) && (source.max.y >= target.max.y);
            
            if( xAxis && yAxis)
                result = true;
            
            return result;
        }
        
        public static bool RectanglesIntersect( Rect rect1, Rect rect2)
        {
            bool result = false;
            
            bool xAxis = (rect1.min.x > rect2.min.x) && (rect1.min.x < rect2.max.x) || (rect1.max.x < rect2.max.x) && (rect1.max.x > rect2.min.x) || (rect1.min.x <= rect2.min.x) && (rect1.max.x >= rect2.max.x);
            
            bool yAxis = (rect1.min.y > rect2.min.y) && (rect1.min.y < rect2.max.y) || (rect1.max.y < rect2.max.y) && (rect1.max.y > rect2.min.y) || (rect1.min.y <= rect2.min.y) && (rect1.max.y >= rect2.max.y) || (rect1.max.y < rect2.min.y) && (rect1.min.y > rect2.max.y);
            
            if( xAxis && yAxis)
                result = true;
            
            return result;
        }
    }
}
