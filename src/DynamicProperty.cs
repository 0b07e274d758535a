/*
 * Wraps a getter and setter delegate pair so a value can be read and written through Get and Set;
 * a null delegate throws on use.
 */
using UnityEngine;

public class DynamicProperty<T>
{
    private System.Func<T> getFunc;
    private System.Action<T> setAction;

    public DynamicProperty(System.Func<T> getFunc, System.Action<T> setAction)
    {
        this.getFunc = getFunc;
        this.setAction = setAction;
    }

    public T Get()
    {
        return getFunc.Invoke();
    }

    public void Set(T value)
    {
        setAction.Invoke(value);
    }
}
