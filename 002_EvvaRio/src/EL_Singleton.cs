/*
 * Gives each subclass one instance that persists across scenes. GetInstance lazily finds an
 * existing object of the type. Awake keeps the first instance, initializes it and marks it
 * DontDestroyOnLoad, and destroys the GameObject of any later duplicate.
 */
using UnityEngine;

public abstract class EL_Singleton<T> : EL_SingletonBase where T : EL_Singleton<T>
{
    private static T sInstance;

    protected abstract void Initialize();

    public static T GetInstance() {
        if (EL_Singleton<T>.sInstance == null) {
            EL_Singleton<T>.sInstance = (T)FindObjectOfType(typeof(T));
        }

        return EL_Singleton<T>.sInstance;
    }
    
    private void Awake() {
        T aInstance = GetInstance();

        //初期化済
        if (aInstance != null && aInstance != this) {
            // Convert runs on a duplicate just before its GameObject is destroyed. Subclasses can
            // override it to hand data over to the surviving instance.
            Convert();
            Destroy(this.gameObject);
            return;
        }

        //初期化
        Initialize();
        DontDestroyOnLoad(this.gameObject);
        EL_Singleton<T>.sInstance = (T)this;
    }

    protected virtual void Convert() { }
}
