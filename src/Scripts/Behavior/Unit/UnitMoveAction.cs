using UnityEngine;

namespace Behavior
{
    /// <summary>
    /// 全部のボタン式に使う動作クラスです
    /// </summary>
    public class UnitMoveAction:Action
    {
    }
}
