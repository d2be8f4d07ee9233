// Stand-in for the A* Pathfinding Project's NavmeshCut: a component the scripts only switch on and off
// (Behaviour.enabled comes from the engine). No navmesh is cut.
using UnityEngine;

namespace Pathfinding
{
    public class NavmeshCut : MonoBehaviour
    {
    }
}
