/*
 * An attribute class whose only member is the settable flag OnePerType.
 */
using System;

namespace Foundation.Core
{
    public class CachedMessageAttribute : Attribute
    {
        public bool OnePerType { get; set; }
    }
}
