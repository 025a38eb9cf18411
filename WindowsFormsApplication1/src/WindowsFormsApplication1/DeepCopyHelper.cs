namespace WindowsFormsApplication1
{
    public static class DeepCopyHelper
    {
        /// <summary>
        /// Same binary round-trip as ObjectExtension.DeepClone.
        /// </summary>
        public static T DeepCopy<T>(T src)
        {
            return src.DeepClone();
        }
    }
}
