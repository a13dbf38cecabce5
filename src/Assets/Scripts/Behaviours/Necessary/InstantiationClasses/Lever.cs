using UnityEngine;

// A lever of a use machine; UseMachine only keeps references to its levers.
public class Lever : MonoBehaviour
{
}
