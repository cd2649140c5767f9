/*
 * Base class that gives each component type a lazily found scene instance, cached in a static
 * field per type.
 */
using UnityEngine;

namespace VALDAFEN
{
    public class UnitySingleton<T> : MonoBehaviour where T : MonoBehaviour {
        static T instance;
        public static T Instance {
            get {
                // Unity's null check is also true for a destroyed object, so a destroyed instance
                // triggers a new search. If no object is found, the error is logged and null is
                // returned.
                if (instance == null) {
                    instance = FindObjectOfType<T>();
                    if (instance == null) {
                        Debug.LogError($"Place a object of type {typeof(T).Name} in the scene");
                    }
                }
                return instance;
            }
        }
    }
}
