/*
 * Contract for building an object from a name, arguments and an assembly name.
 */
using System;

namespace bravavia.gen.csu
{
    public interface IBuilder
    {
        Object Build(String name, Object[] args, String assembly);
    }
}
