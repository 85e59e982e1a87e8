using System;

namespace Devart.Shell
{
    /// <summary>
    /// The OptionGroupController that says which of the option group's options are shown and
    /// enabled and what they hold.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class OptionGroupControllerAttribute : Attribute
    {
        public OptionGroupControllerAttribute(Type controllerType)
        {
            ControllerType = controllerType;
        }

        public Type ControllerType { get; }

        public OptionGroupController CreateController()
        {
            return (OptionGroupController)Activator.CreateInstance(ControllerType, true);
        }
    }
}
