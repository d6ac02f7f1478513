/*
 * Enumerates the six kinds a JSON value can take, String to Null.
 */
using System;
using System.Runtime.Serialization.Json;

namespace Common
{
    public enum JsonItemType
    {
        String,
        Numeric,
        Bool,
        Object,
        Array,
        Null
    }
}
