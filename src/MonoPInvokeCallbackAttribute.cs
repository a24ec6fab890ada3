/*
 * Defines an attribute whose constructor takes a Type and keeps nothing.
 */
using UnityEngine;
using System;
using AOT;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type) { }
}
