/*
 * Reuses FadeIn with the endpoints swapped, fading alpha from 1 to 0.
 */
using UnityEngine;

namespace Behavior
{
    public class FadeOut : FadeIn
    {
        protected override float color1st{ get{ return 1; }}

        protected override float color2nd{ get{ return 0; }}
    }
}
