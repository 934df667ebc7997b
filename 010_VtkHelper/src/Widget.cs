/*
 * Declares an abstract pair of On and Off switches for subclasses.
 */
using Kitware.VTK;


namespace VtkHelper
{
    public abstract class Widget
    {
        public abstract void On();
        public abstract void Off();
    }
}
