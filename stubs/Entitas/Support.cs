// Working replacement of the part of Entitas that the game calls: its exception, object pool and attributes.
using System;
using System.Collections.Generic;

namespace Entitas
{
    /// <summary>
    /// Thrown on a misuse of entities, groups or collectors; the message ends with a hint.
    /// </summary>
    public class EntitasException : Exception
    {
        public EntitasException(string message, string hint)
            : base(hint == null ? message : message + "\n" + hint)
        {
        }
    }

    /// <summary>
    /// A stack of reusable objects that makes a new one with its factory when empty.
    /// </summary>
    public class ObjectPool<T>
    {
        private readonly Func<T> _factoryMethod;
        private readonly Stack<T> _objects = new Stack<T>();

        public ObjectPool(Func<T> factoryMethod)
        {
            _factoryMethod = factoryMethod;
        }

        public T Get()
        {
            return _objects.Count > 0 ? _objects.Pop() : _factoryMethod();
        }

        public void Push(T item)
        {
            _objects.Push(item);
        }
    }
}

namespace Entitas.CodeGenerator.Api
{
    /// <summary>
    /// Base of the attributes that put a component class in a context (Game, Input).
    /// </summary>
    public class ContextAttribute : Attribute
    {
        public ContextAttribute(string contextName)
        {
        }
    }

    /// <summary>
    /// Marks a component that at most one entity of its context holds.
    /// </summary>
    public class UniqueAttribute : Attribute
    {
    }

    /// <summary>
    /// Gives a flag component's generated property another prefix than "is".
    /// </summary>
    public class CustomPrefixAttribute : Attribute
    {
        public CustomPrefixAttribute(string prefix)
        {
        }
    }

    /// <summary>
    /// Marks a Contexts method to run once after the contexts are made.
    /// </summary>
    public class PostConstructorAttribute : Attribute
    {
    }
}
