/*
 * Declares an attribute with no members; without AttributeUsage it takes the default usage
 * settings.
 */
using System;

public class RopePersistAttribute : Attribute { }
