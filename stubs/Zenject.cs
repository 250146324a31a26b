// Stand-in for Zenject: a DiContainer holding single instances, with the binding chain this package
// calls. Constructors are run by ActivatorUtilities (Microsoft.Extensions.DependencyInjection).
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;

namespace Zenject
{
  public abstract class ScriptableObjectInstaller : UnityEngine.ScriptableObject
  {
    protected DiContainer Container { get; private set; }

    public abstract void InstallBindings();

    internal void InstallWith(DiContainer p_container)
    {
      Container = p_container;
      InstallBindings();
    }
  }

  public class DiContainer : IServiceProvider
  {
    private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

    public void BindInstance<T>(T p_instance) => _instances[typeof(T)] = p_instance;

    public ConcreteBinder<T> Bind<T>() => new ConcreteBinder<T>(this);

    public void Install(ScriptableObjectInstaller p_installer) => p_installer.InstallWith(this);

    /// <summary>
    /// An unbound type throws KeyNotFoundException in this stub, where Zenject throws
    /// ZenjectException.
    /// </summary>
    public T Resolve<T>() => (T)_instances[typeof(T)];

    public object GetService(Type p_type) => _instances.GetValueOrDefault(p_type);
  }

  public class ConcreteBinder<T>
  {
    private readonly DiContainer _container;
    private Type _concreteType;
    private object[] _arguments;

    public ConcreteBinder(DiContainer p_container)
    {
      _container = p_container;
    }

    public ConcreteBinder<T> To<TConcrete>() where TConcrete : T
    {
      _concreteType = typeof(TConcrete);
      return this;
    }

    // The one instance is built by NonLazy, so single is the only scope here.
    public ConcreteBinder<T> AsSingle() => this;

    public ConcreteBinder<T> WithArguments(params object[] p_arguments)
    {
      _arguments = p_arguments;
      return this;
    }

    /// <summary>
    /// Builds the instance immediately, whereas Zenject only marks the binding and creates it once
    /// installing ends.
    /// </summary>
    public void NonLazy()
      => _container.BindInstance((T)ActivatorUtilities.CreateInstance(_container, _concreteType, _arguments));
  }
}
