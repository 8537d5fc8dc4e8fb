// Stands in for the J# runtime (vjslib): the attributes of com.ms.vjsharp.cor that the converted
// code carries; they hold their values and do nothing else.
using System;

namespace com.ms.vjsharp.cor
{
    public class JavaFlagsAttribute : Attribute
    {
        public readonly int flags;
        public JavaFlagsAttribute(int flags) { this.flags = flags; }
    }

    public class JavaThrownExceptionsAttribute : Attribute
    {
        public readonly string exceptions;
        public JavaThrownExceptionsAttribute(string exceptions) { this.exceptions = exceptions; }
    }

    public class JavaInterfacesAttribute : Attribute
    {
        public readonly string interfaces;
        public JavaInterfacesAttribute(string interfaces) { this.interfaces = interfaces; }
    }

    public class JavaInterfaceAttribute : Attribute { }

    public class InnerAttribute : Attribute { }
}
