using System;

namespace TegakiDat
{
    /// <summary>
    /// ペンの反転(消しゴム側)の通知。NewStatus は PenStatusTypes のどれか
    /// </summary>
    class PenReverseEventArgs : EventArgs
    {
        public int NewStatus;

        public static class PenStatusTypes
        {
            public const int ReversePenOut = 1; //通常のペンに戻った
            public const int ReversePenIn = 2; //消しゴム側になった
        }
    }
}
