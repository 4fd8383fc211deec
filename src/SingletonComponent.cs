/*
 * Base class keeping one static instance per component type T, set by SetInstance from the T
 * component on the same GameObject during Awake. A later object of the type only logs a warning
 * and the first stays. Instance warns and returns null while unset. Subclasses overriding Awake
 * must call base.Awake or Instance stays null.
 */
using UnityEngine;

public class SingletonComponent<T> : MonoBehaviour where T : UnityEngine.Object
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                Debug.LogWarningFormat("[SingletonComponent] Returning null instance for component of type {0}.", typeof(T));
            }
            return instance;
        }
    }

    protected virtual void Awake()
    {
        SetInstance();
    }

    public static bool Exists()
    {
        return (instance != null);
    }

    public void SetInstance()
    {
        if (instance != null && instance != this.gameObject.GetComponent<T>())
        {
            Debug.LogWarning("[SingletonComponent] Instance already set for type " + typeof(T));
        }
        else
        {
            instance = this.gameObject.GetComponent<T>();
        }
    }

}
