using System;

namespace Torrozo.Core.Utilities
{
    /// <summary>
    /// The property is left out of the change notices a view model raises after each poll.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnorePropertyChangeAttribute : Attribute
    {
    }
}
