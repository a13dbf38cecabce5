/*
 * Static float helpers: one maps a value linearly between two ranges, the other gives the absolute
 * distance along one axis.
 */
using UnityEngine;
using MyObjectManager;

namespace MyFormulas
{
    public class MyMath : MonoBehaviour {

        public MyMath()
        {

        }

        public static float MinMaxInterpolation(float x1, float x2, float y1, float y2, float inputValueX)
        {
            float outputValue;

            // The result is not clamped, so inputs outside x1..x2 extrapolate, and x1 equal to x2
            // divides by zero. Example: (0, 10, 0, 100, 5) gives 0 + 10 × 5 = 50.
            outputValue = y1 + ((y2 - y1) / (x2 - x1)) * (inputValueX - x1);
            return outputValue;
        }
        
        public static float HorizontalDistance( float x1, float x2)
        {
            float result;
            
            result = Mathf.Abs(x1 - x2);
            
            return result;
        }
        
    }
}
