/*
 * Attaches a reason string to a field; the attribute performs no checks of its own.
 */
using System;

namespace _Rainier.Scripts.Decorators
{
    [AttributeUsage(AttributeTargets.Field)]
    public class RequiredDecoratorAttribute : Attribute
    {
        public string Reason { get; }

        public RequiredDecoratorAttribute(string reason)
        {
            Reason = reason;
        }
    }
}
