using UnityEngine;

namespace Behavior
{
    /// <summary>
    /// 歩きます
    /// </summary>
    public class Carry : Walk
    {
        
    }
}
