/*
 * Has no MainLoop of its own; the inherited reset returns a seated unit to standing.
 */
using UnityEngine;

namespace Behavior
{
    public class StandUp : UnitMoveAction
    {

    }
}
