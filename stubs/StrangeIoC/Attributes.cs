// Stand-in for StrangeIoC: the global [Inject] and [PostConstruct] attributes.
using System;

/// Marks a property filled by the injector, resolved by the property's type.
[AttributeUsage(AttributeTargets.Property)]
public class Inject : Attribute
{
}

/// Marks a method the injector calls once the target's properties are injected.
[AttributeUsage(AttributeTargets.Method)]
public class PostConstruct : Attribute
{
}
