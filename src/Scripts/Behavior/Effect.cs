/*
 * Base class for visual effects; it adds nothing to Behavior.
 */
using UnityEngine;

namespace Behavior
{
    public class Effect:Behavior
    {
    }
}
