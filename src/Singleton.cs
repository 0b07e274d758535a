/*
 * Keeps the first instance to run Awake as Instance and destroys the whole GameObject of any later
 * duplicate; subclasses hook Awakened instead of Awake.
 */
using UnityEngine;

public abstract class Singleton <T> : MonoBehaviour where  T : MonoBehaviour
{
    private static T _instance;

    public static T Instance => _instance;

    public void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }

        if (!(this is T))
        {
            Debug.LogError("Error type");
        }

        _instance = gameObject.GetComponent<T>();

        Awakened();
    }

    protected virtual void Awakened() { }
}
