/*
 * An attribute holding one string, set by its constructor and later settable.
 */
using System;

namespace ValteMex.VIM.Contract
{
    public class ClassName : Attribute
    {
        public string Name { set; get; }

        public ClassName(string className)
        {
            Name = className;
        }
    }
}
