using UnityEngine;

namespace Behavior
{
    /// <summary>
    /// ループ行動クラスです
    /// </summary>
    public class LoopAction:Action
    {
        /// <summary>
        /// 終了メソッドです。
        /// </summary>
        public void Exit()
        {
            // MainLoop sees this at its next check. AfterMainLoop and Dispose still run
            // afterwards.
            isDone = true;
        }
    }
}
