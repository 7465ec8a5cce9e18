using System;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// A rotation in model space as a unit quaternion: W + Xi + Yj + Zk.
    /// </summary>
    [Serializable]
    public struct Quaternion
    {
        public float W;
        public float X;
        public float Y;
        public float Z;
    }
}
