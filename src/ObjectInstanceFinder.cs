/*
 * Caches the T component of the first active object with the tag; while nothing is cached, for
 * example because no such object exists, each access searches again.
 */
using UnityEngine;

public class ObjectInstanceFinder<T> where T : Component
{
    public ObjectInstanceFinder(string tag)
    {
        this.tag = tag;
    }

    public T Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject found = GameObject.FindWithTag(tag);
                instance = found != null ? found.GetComponent<T>() : null;
            }
            return instance;
        }
    }

    readonly string tag;
    T instance;
}
