/*
 * Base for setting collections; initialize does nothing here, and subclasses override it to add
 * default members.
 */
namespace WindowsFormsApplication1

{
    using System;
    using System.Resources;

    [Serializable]
    public class BaseClass
    {
        public BaseClass()
        {
        }

        public virtual void initialize(singleA SingleA, ResourceManager rm)
        {
        }
    }
}
