/*
 * Gives each class T one lazily created shared instance, built through reflection from T's
 * non-public parameterless constructor under a double-checked lock.
 */
using UnityEngine;
using System.Reflection;

/// <summary>
/// 单例基类
/// 这是最简洁的单例
/// 注意的地方:
/// 初始化的构造方法一定要设置为private的
/// </summary>
/// <typeparam name="T"></typeparam>
public class Singleton<T> where T : class
{
    private static readonly object _lock;

    private static volatile T _instance;

    static Singleton()
    {
        _lock = new object();
    }

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        ConstructorInfo ctor = null;
                        ctor = typeof(T).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new System.Type[0], null);
                        // Throws when T has no private or protected parameterless constructor. An
                        // internal constructor also fails, because IsAssembly is true for it.
                        if (ctor == null || ctor.IsAssembly)
                        {
                            throw new System.Exception(string.Format("A private or protected constructor is missing for '{0}'.", typeof(T).Name));
                        }
                        _instance = (T)ctor.Invoke(null);
                    }
                }
            }
            return _instance;
        }
    }

    public void DestroyInstance() {
        // The next Instance access builds a fresh object. Clear throws unless a subclass overrides
        // it.
        _instance = null;
    }

    public virtual void  Clear()
    {
        throw new System.NotImplementedException("Clear methods is not implemented");
    }
}
