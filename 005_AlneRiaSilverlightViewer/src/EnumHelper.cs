/*
 * Holds shared integer constants for the viewer: numeric codes, where Code1001A and Code1001B both
 * equal 1001 and Code1000A and Code1000B both equal 1000, plus the plain values One and Two.
 */
namespace AlneRia.SilverlightViewer
{
    internal static class EnumHelper
    {
        #region 常量

        /// <summary>
        /// 1001
        /// </summary>
        public const int Code1001A = 1001;
        /// <summary>
        /// 1000
        /// </summary>
        public const int Code1000A = 1000;

        /// <summary>
        /// 1001
        /// </summary>
        public const int Code1001B = 1001;

        /// <summary>
        /// 1002
        /// </summary>
        public const int Code1002 = 1002;

        /// <summary>
        /// 1000
        /// </summary>
        public const int Code1000B = 1000;

        #endregion

        public const int One = 1;

        public const int Two = 2;
    }
}
