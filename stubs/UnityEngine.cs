// Stand-in for the Unity engine (UnityEngine): not the engine, only the members this package, its
// example and its tests call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  public class ScriptableObject
  {
    public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
  }

  public class Component
  {
    public GameObject gameObject { get; internal set; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
  }

  public class MonoBehaviour : Component { }

  public class GameObject
  {
    private readonly List<Component> _components = new List<Component>();

    public T AddComponent<T>() where T : Component, new()
    {
      // Unlike Unity, which calls Awake here and later calls Start on its own, this stub only
      // creates and stores the component.
      T component = new T { gameObject = this };
      _components.Add(component);
      return component;
    }

    public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

    public T[] GetComponents<T>() => _components.OfType<T>().ToArray();
  }

  public static class Mathf
  {
    public static int Min(int p_a, int p_b) => Math.Min(p_a, p_b);
  }

  public class SerializeField : Attribute { }

  public class CreateAssetMenu : Attribute
  {
    public string menuName { get; set; }
  }

  public class Range : Attribute
  {
    public Range(float p_min, float p_max) { }
  }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public class RequireComponent : Attribute
  {
    public RequireComponent(Type p_type) { }
  }

  public class DisallowMultipleComponent : Attribute { }
}
