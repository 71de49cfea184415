// Stand-in for UnityEngine.Pool's object pool (the Unity engine is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine.Pool
{
    public interface IObjectPool<T> where T : class
    {
        T Get();
        void Release(T element);
    }

    public class ObjectPool<T> : IObjectPool<T> where T : class
    {
        readonly List<T> stack;
        readonly Func<T> createFunc;
        readonly Action<T> actionOnGet, actionOnRelease, actionOnDestroy;
        readonly int maxSize;

        public ObjectPool(Func<T> createFunc, Action<T> actionOnGet = null, Action<T> actionOnRelease = null, Action<T> actionOnDestroy = null,
            bool collectionCheck = true, int defaultCapacity = 10, int maxSize = 10000)
        {
            stack = new List<T>(defaultCapacity);
            this.createFunc = createFunc;
            this.actionOnGet = actionOnGet;
            this.actionOnRelease = actionOnRelease;
            this.actionOnDestroy = actionOnDestroy;
            this.maxSize = maxSize;
        }

        public T Get()
        {
            T element;
            if (stack.Count == 0) element = createFunc();
            else
            {
                element = stack[stack.Count - 1];
                stack.RemoveAt(stack.Count - 1);
            }
            actionOnGet?.Invoke(element);
            return element;
        }

        /// <summary>
        /// collectionCheck is ignored: releasing an element already in the pool adds it again here,
        /// where Unity's pool throws while the check is on.
        /// </summary>
        public void Release(T element)
        {
            actionOnRelease?.Invoke(element);
            if (stack.Count < maxSize) stack.Add(element);
            else actionOnDestroy?.Invoke(element);
        }
    }
}
